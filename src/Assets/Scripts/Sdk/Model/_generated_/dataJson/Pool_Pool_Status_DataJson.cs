namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ステータス
    /// </summary>
    public class Pool_Pool_Status_DataJson
    {
		/// <summary>
		/// レベルステータスボーナス
		/// </summary>
		public Pool_Pool_Status_Level_DataJson level { get; set; }
		/// <summary>
		/// 経験値ステータスボーナス
		/// </summary>
		public Pool_Pool_Status_Experience_DataJson experience { get; set; }
		/// <summary>
		/// HPステータスボーナス
		/// </summary>
		public Pool_Pool_Status_Vitality_DataJson vitality { get; set; }
		/// <summary>
		/// 攻撃力ステータスボーナス
		/// </summary>
		public Pool_Pool_Status_Attack_DataJson attack { get; set; }
		/// <summary>
		/// 防御力ステータスボーナス
		/// </summary>
		public Pool_Pool_Status_Defence_DataJson defence { get; set; }
	}
}
