using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 商品の詳細をクライアントへ提供したときに呼ばれます
    /// </summary>
    public class Product_DataJson
    {
		/// <summary>
		/// 表示部 
		/// </summary>
		public Product_Display_DataJson display { get; set; }
		public Product_Conditions_DataJson conditions { get; set; }
		/// <summary>
		/// 商品
		/// </summary>
		public List<Product_Goods_DataJson> goods { get; set; }
		/// <summary>
		/// 残り回数に応じた文言を表示する（わかりやすくするためのオプション）
		/// </summary>
		public List<Product_Limited_display_DataJson> limited_display { get; set; }
	}
}
