
/// <summary>
/// ショップ_季節アイテムのテーブルビューで使用するデータ
/// </summary>
public class ShopLimitedItemData : ItemDataBase
{
	public int limitedShopId;
	public string bannerUrl;
	public int itemPrice;
	public Constants.LimitedShopTypeNum itemType;
	/// <summary>
	/// Taken from limited_end_at. The cell shows a countdown only when comparing it with now gives
	/// a positive result.
	/// </summary>
	public long timeLimitTime;
	public string tierCode;

}
