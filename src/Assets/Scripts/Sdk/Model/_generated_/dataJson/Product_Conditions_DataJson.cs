namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Product_Conditions_DataJson
    {
		/// <summary>
		/// この商品を預けられる店の場合true
		/// </summary>
		public bool? shop_activity { get; set; }
		/// <summary>
		/// 購入回数制限（0で無制限）
		/// </summary>
		public int? amount { get; set; }
		/// <summary>
		/// 購入開始
		/// </summary>
		public long? start_at { get; set; }
		/// <summary>
		/// 購入終了
		/// </summary>
		public long? end_at { get; set; }
	}
}
