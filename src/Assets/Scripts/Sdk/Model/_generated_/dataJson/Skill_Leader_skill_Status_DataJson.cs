namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Skill_Leader_skill_Status_DataJson
    {
		/// <summary>
		/// タイプ：attack （攻撃力）
		/// </summary>
		public Skill_Leader_skill_Status_Attack_DataJson attack { get; set; }
		/// <summary>
		/// タイプ：vitality （体力）
		/// </summary>
		public Skill_Leader_skill_Status_Vitality_DataJson vitality { get; set; }
		/// <summary>
		/// タイプ：recovery （回復力）
		/// </summary>
		public Skill_Leader_skill_Status_Recovery_DataJson recovery { get; set; }
	}
}
