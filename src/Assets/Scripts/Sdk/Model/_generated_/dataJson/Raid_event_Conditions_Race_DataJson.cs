namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Raid_event_Conditions_Race_DataJson
    {
		/// <summary>
		/// 有利な種族（精霊族）
		/// </summary>
		public bool? spirit { get; set; }
		/// <summary>
		/// 有利な種族（神獣族）
		/// </summary>
		public bool? divine_beast { get; set; }
		/// <summary>
		/// 有利な種族（魔獣族）
		/// </summary>
		public bool? magical_beast { get; set; }
		/// <summary>
		/// 有利な種族（魔竜族）
		/// </summary>
		public bool? dragon { get; set; }
	}
}
