/*
 * Shows one limited item: its banner, an end countdown and the price with its unit. A
 * purchase-button press is passed up to the table controller. A banner comes from the local cache
 * or is downloaded. A cell can be given new data while a download runs, so a result is applied
 * only if the cell still holds the same URL.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップ_季節アイテム画面のテーブルビューセル
/// </summary>
public class ShopLimitedTableViewCell : TableViewCell<ShopLimitedItemData>
{

	[SerializeField]
	private ShopLimitedTableViewController tableView;
	[SerializeField]
	private Image bannerImage;
	[SerializeField]
	private Text itemPriceText;
	[SerializeField]
	private GameObject timeLimitObject;
	[SerializeField]
	private Text timeLimitText;
	[SerializeField]
	private Button purchaseButton;

	private string bannerUrl;

	void Awake()
	{
		//以下の動作が多重に登録されるため登録前にremoveしているが、現在このシステムを使用しているのは、
		//MonoBehaviourのOnStartと同時の初回のみ

		//購入ボタンのdelegate
		if (purchaseButton != null)
		{
			// Clears earlier listeners so repeated Awake calls leave exactly one handler.
			purchaseButton.onClick.RemoveAllListeners();
			purchaseButton.onClick.AddListener(delegate
			{
				OnClickPurchaseButton();
			});
		}
	}

	/// <summary>
	/// 表示更新用
	/// </summary>
	/// <param name="itemData">View更新用情報</param>
	public override void UpdateContent(ShopLimitedItemData itemData)
	{
		if (itemData != null)
		{
			//バナー
			bannerUrl = itemData.bannerUrl;
			// A cached file is shown at once at 668×180. Otherwise a non-null URL is downloaded,
			// and with no URL the image is hidden.
			if (ComUtil.IsExistFileWithUrl(itemData.bannerUrl))
			{
				bannerImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(itemData.bannerUrl), 668, 180);
			}
			else if (itemData.bannerUrl != null)
			{
				//ダウンロードしていない場合、ダウンロードしてから表示
				string url = itemData.bannerUrl;
				SA_WWWTextureLoader loader = SA_WWWTextureLoader.Create();
				loader.OnLoad += tex =>
				{
					// If the cell now shows another URL, the texture is only cached so a later
					// cell can use it.
					if (bannerUrl == url)
					{
						OnBannerImageLoaded(tex);
					}
					else
					{
						DLImage.CacheImage(tex, url);
					}
				};
				loader.LoadTexture(itemData.bannerUrl);
			}
			else
			{
				bannerImage.gameObject.SetActive(false);
			}

			//時間制限
			bool isFinishTime = (UnixTime.CompereUnixTimeAndNow(itemData.timeLimitTime) > 0) ? true : false;
			// The countdown block is shown only while the end time compares as positive against
			// now.
			timeLimitObject.SetActive(isFinishTime);
			if (isFinishTime)
			{
				timeLimitText.text = string.Format("終了まで{0}", TextUtil.TextRed(TimeUtil.SecondsValueAfterDHMStringFromNow(itemData.timeLimitTime)));
			}

			//支払い種類,値段
			itemPriceText.text = string.Format("価格：{0}{1}", itemData.itemPrice, Constants.LimitedShopUnitResDictonary[itemData.itemType]);

		}
	}

	//バナー画像ダウンロード処理完了時コールバック
	private void OnBannerImageLoaded(Texture2D Image)
	{
		string url = bannerUrl;
		DLImage.CacheImage(Image, url);
		// Waits a fixed delay, then reloads the sprite from the cache. It is set only if bannerUrl
		// still matches the downloaded URL.
		CoroutineCommon.CallWaitForSeconds(Constants.DLIMAGE_DISPLAY_WAIT_SECONDS, () =>
		{
			Sprite sp = DLImage.GetSprite(ComUtil.FilenameWithUrl(url), 512, 512);
			if (sp != null && bannerUrl == url)
			{
				bannerImage.sprite = sp;
			}
		});
	}

	/// <summary>
	/// 購入ボタンがクリックされたら親クラス（テーブルビューコントローラー）の購入処理を呼び出す
	/// </summary>
	public void OnClickPurchaseButton()
	{
		if (tableView != null)
		{
			tableView.OnPressCell(this);
		}
		return;
	}

}
