namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// タイプ：attack （攻撃力）
    /// </summary>
    public class Skill_Leader_skill_Status_Attack_DataJson
    {
		/// <summary>
		/// ステータスの倍率（万分率、10000で1.0倍）
		/// </summary>
		public int? rate { get; set; }
	}
}
