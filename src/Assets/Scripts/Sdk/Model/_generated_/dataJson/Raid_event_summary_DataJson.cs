namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// プレイヤーが過去に挑戦したイベントの戦歴サマリーです。挑戦していないイベントについては、このデータは提供されません。
    /// </summary>
    public class Raid_event_summary_DataJson
    {
		/// <summary>
		/// 貢献度
		/// </summary>
		public int? contribution { get; set; }
		/// <summary>
		/// 更新日時（Unixtime）
		/// </summary>
		public long? updated_at { get; set; }
		/// <summary>
		/// 順位
		/// </summary>
		public int? rank { get; set; }
		public Raid_event_summary_Enemy_DataJson enemy { get; set; }
		public Raid_event_summary_Bonus_DataJson bonus { get; set; }
	}
}
