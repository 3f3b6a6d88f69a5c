namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// レベルステータスボーナス
    /// </summary>
    public class Pool_Pool_Status_Level_DataJson
    {
		/// <summary>
		/// レベル最大値
		/// </summary>
		public int? max { get; set; }
		/// <summary>
		/// 成長タイプ
		/// </summary>
		public string growth { get; set; }
	}
}
