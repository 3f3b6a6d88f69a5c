/*
 * Confirms a limited-shop purchase, paid in gold or in money depending on shop type. Show sets the
 * button titles, turning the positive one into a quest link when gold falls short, then opens the
 * prefab. UpdateContent builds the goods list into the main highlight and fills the body, the
 * held-gold line and the shortage note. It does this through four helpers that each show their
 * element for non-null text and hide it for null.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class ModalConfirmLimitedShopOptions : ModalBaseOptions
{
	public Constants.LimitedShopTypeNum shopType;
	public Product_TableJson productData;
	public int? possession;
}


public class ModalConfirmLimitedShop : ModalBase 
{
	[SerializeField] Image mainHighlight;
	[SerializeField] Image subHighlight;
	[SerializeField] GameObject subTextGroup;
	[SerializeField] GameObject buttonGroup;

	// --------------------------------------------------
	// 初期化

	public static ModalConfirmLimitedShop Show(string title, ModalConfirmLimitedShopOptions options = null)
	{
		options.negativeButtonTitle = "キャンセル";
		options.positiveButtonTitle = "購入する";

		// price > possession is a lifted int? comparison, so a null possession gives false and the
		// button keeps the purchase label. For example, price 500 with possession 300 gives the
		// quest label.
		if (options.shopType == Constants.LimitedShopTypeNum.GOLD
		    && (options.productData.price > options.possession)
		    ) {
			options.positiveButtonTitle = "クエストへ";
		}

		ModalBase base_modal_view = ModalBase.Show("ModalConfirmLimitedShop", title, null,
	                                                    options);
		
		var modal_view = (ModalConfirmLimitedShop)base_modal_view;
		modal_view.UpdateContent(options);

		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});

		return modal_view;
	}

	
	public void UpdateContent(ModalConfirmLimitedShopOptions options = null)
	{

		if (options != null) {

			// The goods text is built for both shop types before the branch.
			var mainText = MakeItemListText(options.productData.data.goods);
			SetUpMainHighlightText(mainText);

			// 種別によってUIが変わる
			if (options.shopType == Constants.LimitedShopTypeNum.GOLD) {
				SetUpBodyText(string.Format("ゴールドを{0}消費して\n購入しますか?",
				                            TextUtil.TextYellow(options.productData.price)));

				SetUpSubHighlightText(string.Format("所持ゴールド：{0}", TextUtil.TextYellow(options.possession)));

				// The shortage note uses the same price > possession test as Show, so the button
				// label and the note agree.
				SetUpSubText((options.productData.price > options.possession) 
				             ? "ゴールドが不足しています" : null);
			}
			else {
                // Non-gold shops show the price with a yen suffix and hide the held-gold and
                // shortage elements.
                SetUpBodyText(string.Format("価格：" + "{0}\n"+"購入しますか?",
						TextUtil.TextYellow(options.productData.price + "円")));
				SetUpSubHighlightText(null);
				SetUpSubText(null);
			}
		}
	}

	/// <summary>
	/// Joins one coloured "title：count" entry per goods item, looking up the present type from
	/// item_type. Newlines go only between entries.
	/// </summary>
	private string MakeItemListText(List<Product_Goods_DataJson> goodsList)
	{
		string text = string.Empty;
		int index = 0;
		foreach (var goodsItem in goodsList) {
			var type_num = Constants.PresentTypeDictonary[goodsItem.item_type];
			text += 
				string.Format("{0}{1}{2}", 
				              ComUtil.MakeItemTitleText(type_num, Constants.TextColorNum.YELLOW, goodsItem.item_id.Value),
				              TextUtil.TextYellow("："),
				              ComUtil.MakeItemCountText(type_num, Constants.TextColorNum.WHITE, goodsItem.amount.Value, goodsItem.item_id.Value)
				              );
			// index++ compares before incrementing, so with 3 items newlines follow items 0 and 1
			// only. An empty list returns an empty string, which is not null and still shows the
			// highlight.
			if (index++ < goodsList.Count - 1) {
				text += "\n";
			}
		}

		return text;
	}

	/// <summary>
	/// Non-null text activates the highlight and writes its child named Text; null hides the
	/// highlight when it exists. The other three helpers follow the same rule for their own
	/// element.
	/// </summary>
	private void SetUpMainHighlightText(string text = null)
	{
		if (text != null) {
			mainHighlight.gameObject.SetActive(true);
			mainHighlight.transform.FindChild("Text").GetComponent<Text>().text = text;
		}
		else if (mainHighlight != null) {
			mainHighlight.gameObject.SetActive(false);
		}
	}
	
	private void SetUpBodyText(string text = null)
	{
		if (text != null) {
			bodyText.gameObject.SetActive(true);
			bodyText.text = text;
		}
		else if (bodyText != null) {
			bodyText.gameObject.SetActive(false);
		}
	}
	
	private void SetUpSubHighlightText(string text = null)
	{
		if (text != null) {
			subHighlight.gameObject.SetActive(true);
			subHighlight.transform.FindChild("Text").GetComponent<Text>().text = text;
		}
		else if (subHighlight != null) {
			subHighlight.gameObject.SetActive(false);
		}
	}
	
	private void SetUpSubText(string text = null)
	{
		if (text != null) {
			subTextGroup.SetActive(true);
			GameObjectHelper.FindGameObject(subTextGroup, "TextSub").GetComponent<Text>().text = text;
		}
		else if (subTextGroup != null) {
			subTextGroup.SetActive(false);
		}
	}
}
