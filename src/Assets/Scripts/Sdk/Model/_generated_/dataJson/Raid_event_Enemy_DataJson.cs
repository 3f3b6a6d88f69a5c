namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Enemy_DataJson
    {
		/// <summary>
		/// 降臨モンスターのID
		/// </summary>
		public int? pawn_id { get; set; }
		/// <summary>
		/// 抽選プールのID
		/// </summary>
		public int? pool_id { get; set; }
	}
}
