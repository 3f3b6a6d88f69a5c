namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 経験値ステータスボーナス
    /// </summary>
    public class Pool_Pool_Status_Experience_DataJson
    {
		/// <summary>
		/// 経験値最大値
		/// </summary>
		public int? max { get; set; }
	}
}
