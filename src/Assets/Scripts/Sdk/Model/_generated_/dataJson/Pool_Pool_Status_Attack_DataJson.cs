namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 攻撃力ステータスボーナス
    /// </summary>
    public class Pool_Pool_Status_Attack_DataJson
    {
		/// <summary>
		/// 抽選最小値
		/// </summary>
		public int? min { get; set; }
		/// <summary>
		/// 抽選最大値
		/// </summary>
		public int? max { get; set; }
		/// <summary>
		/// 成長タイプ
		/// </summary>
		public string growth { get; set; }
	}
}
