/*
 * Settings for a quest's hard tier, with the same fields as the easy and normal tiers: active
 * flag, stamina cost, experience, first-clear bonus and conditions.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Difficulty_Hard_DataJson
    {
		/// <summary>
		/// Null when left out of the data, so any code that reads it must choose a default.
		/// </summary>
		public bool? is_active { get; set; }
		/// <summary>
		/// 消費スタミナ
		/// </summary>
		public int? cost { get; set; }
		/// <summary>
		/// 経験値
		/// </summary>
		public int? experience { get; set; }
		/// <summary>
		/// この難易度で初回クリア時に付与されるギフト（quest_bonusのID）
		/// </summary>
		public int? first_clear_bonus_id { get; set; }
		public Quest_Difficulty_Hard_Conditions_DataJson conditions { get; set; }
	}
}
