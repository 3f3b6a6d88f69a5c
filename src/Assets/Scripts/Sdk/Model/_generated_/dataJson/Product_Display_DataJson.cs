namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 表示部 
    /// </summary>
    public class Product_Display_DataJson
    {
		/// <summary>
		/// ギフトのランキングによってモーダルを変更する場合true
		/// </summary>
		public bool? use_gift_rank { get; set; }
		/// <summary>
		/// 画像URL
		/// </summary>
		public string image_url { get; set; }
		/// <summary>
		/// SALE中の場合true
		/// </summary>
		public bool? is_sale { get; set; }
		/// <summary>
		/// SALEの文言
		/// </summary>
		public string sale_pop { get; set; }
		/// <summary>
		/// SALE開始UNIX TIME
		/// </summary>
		public long? sale_start_at { get; set; }
		/// <summary>
		/// SALE終了UNIX TIME
		/// </summary>
		public long? sale_end_at { get; set; }
	}
}
