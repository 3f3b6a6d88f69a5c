namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_summary_Bonus_Attack_DataJson
    {
		/// <summary>
		/// 攻略報酬ID
		/// </summary>
		public int? bonus_id { get; set; }
		/// <summary>
		/// 対象の敵
		/// </summary>
		public int? encounter_id { get; set; }
		/// <summary>
		/// 報酬を受け取った日時
		/// </summary>
		public long? created_at { get; set; }
		/// <summary>
		/// 報酬名称
		/// </summary>
		public string name { get; set; }
	}
}
