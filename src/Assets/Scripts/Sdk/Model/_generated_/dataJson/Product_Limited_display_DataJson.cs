using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 残り回数に応じた文言を表示する（わかりやすくするためのオプション）
    /// </summary>
    public class Product_Limited_display_DataJson
    {
		/// <summary>
		/// 表示の種類
		/// </summary>
		public string display_type { get; set; }
		/// <summary>
		/// 有効な場合true
		/// </summary>
		public bool? enabled { get; set; }
		/// <summary>
		/// 残り回数（閾値）
		/// </summary>
		public int? display_limit_time { get; set; }
		/// <summary>
		/// 表示の種類に応じた引数
		/// </summary>
		public int? arg_params { get; set; }
		/// <summary>
		/// type に応じて自由に使える拡張用キー
		/// </summary>
		public Dictionary<string, object> exstetra { get; set; }
	}
}
