using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 抽選プールデータの定義
    /// </summary>
    public class Pool_DataJson
    {
		/// <summary>
		/// マスター名
		/// </summary>
		public string name { get; set; }
		/// <summary>
		/// プールデータのリスト
		/// </summary>
		public List<Pool_Pool_DataJson> pool { get; set; }
	}
}
