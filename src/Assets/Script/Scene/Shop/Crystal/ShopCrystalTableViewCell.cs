/*
 * Shows one crystal product row: sale mark, crystal count, name, description, price and the number
 * of purchases left.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップ結晶画面のテーブルビューセル
/// </summary>
public class ShopCrystalTableViewCell : TableViewCell<ShopCrystalItemData>
{
	[SerializeField]
	private GameObject isSaleObject;
	[SerializeField]
	private Text crystalNumText;
	[SerializeField]
	private Text purchaseHeaderText;
	[SerializeField]
	private Text purchaseBodyText;
	[SerializeField]
	private Text purchasePriceText;
	[SerializeField]
	private GameObject purchaseCount;

	/// <summary>
	/// 表示更新用
	/// </summary>
	/// <param name="itemData">View更新用情報</param>
	public override void UpdateContent(ShopCrystalItemData itemData)
	{
		// isSale is cast from a nullable bool, so the controller must always fill it.
		this.isSaleObject.SetActive((bool)itemData.isSale);
		this.crystalNumText.text = itemData.crystalNum;
		this.purchaseHeaderText.text = itemData.purchaseHeader;
		this.purchaseBodyText.text = itemData.purchaseBody;
		this.purchasePriceText.text = itemData.purchasePrice;
		// The count is written in red after the prefix, e.g. 3 becomes a red "3回". The whole block
		// is hidden when the count is zero or below.
		GameObjectHelper.FindDeep(this.purchaseCount, "TextLastNum", true).GetComponent<Text>().text = "あと" + TextUtil.TextRed(itemData.purchaseCount + "回");
		this.purchaseCount.SetActive(itemData.purchaseCount > 0);
	}
}
