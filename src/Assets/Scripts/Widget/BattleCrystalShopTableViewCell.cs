/*
 * BattleCrystalShopItemData carries one crystal product's display strings and its remaining
 * purchase count, and the cell copies them into its text fields and toggles the sale badge and the
 * remaining-count display.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;

public class BattleCrystalShopItemData : ItemDataBase
{
	public int productId;
	public string iapCode;
	public string crystalNum;
	public bool? isSale;
	public string purchaseHeader;
	public string purchaseBody;
	public string purchasePrice;
	public int purchaseCount;
	public string tier_code;
}

public class BattleCrystalShopTableViewCell : TableViewCell<BattleCrystalShopItemData>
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

	public override void UpdateContent(BattleCrystalShopItemData itemData)
	{
		// isSale must be set, because reading Value on a null bool? throws
		// InvalidOperationException.
		isSaleObject.SetActive(itemData.isSale.Value);

		crystalNumText.text = itemData.crystalNum;

		purchaseHeaderText.text = itemData.purchaseHeader;
		purchaseBodyText.text = itemData.purchaseBody;
		purchasePriceText.text = itemData.purchasePrice;
		GameObjectHelper.FindDeep(purchaseCount, "TextLastNum", true).GetComponent<Text>().text = itemData.purchaseCount.ToString();

		// A count of 0 or less hides the remaining-count display, so the number shows only while
		// at least one purchase remains.
		purchaseCount.SetActive(itemData.purchaseCount > 0);
	}
}
