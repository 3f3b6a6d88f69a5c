using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 商品
    /// </summary>
    public class Product_Goods_DataJson
    {
		/// <summary>
		/// ギフトの種類
		/// </summary>
		public string gift_type { get; set; }
		/// <summary>
		/// アイテムの種類
		/// </summary>
		public string item_type { get; set; }
		/// <summary>
		/// 数量
		/// </summary>
		public int? amount { get; set; }
		/// <summary>
		/// 上記アイテムタイプ依存の id です
		/// </summary>
		public int? item_id { get; set; }
		/// <summary>
		/// サーバーで定義されたアイテム情報などに任意の値を調整するパラメータ
		/// </summary>
		public Dictionary<string, object> adjust { get; set; }
		/// <summary>
		/// アイテムの購入開始
		/// </summary>
		public long? item_start_at { get; set; }
		/// <summary>
		/// アイテムの購入終了
		/// </summary>
		public long? item_end_at { get; set; }
	}
}
