/// <summary>
/// One crystal product row, filled by the table controller and shown by a cell.
/// </summary>
public class ShopCrystalItemData : ItemDataBase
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
