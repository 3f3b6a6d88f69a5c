namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 制限
    /// </summary>
    public class Raid_event_Limit_DataJson
    {
		/// <summary>
		/// 制限ターン数
		/// </summary>
		public int? turn { get; set; }
		/// <summary>
		/// 制限時間
		/// </summary>
		public int? battle_time { get; set; }
		/// <summary>
		/// 救助要請割合
		/// </summary>
		public int? rescue { get; set; }
		/// <summary>
		/// 制限ダメージ
		/// </summary>
		public int? damage { get; set; }
	}
}
