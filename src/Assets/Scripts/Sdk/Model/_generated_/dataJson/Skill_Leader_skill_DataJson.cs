namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// リーダースキル
    /// </summary>
    public class Skill_Leader_skill_DataJson
    {
		/// <summary>
		/// ステータス
		/// </summary>
		public Skill_Leader_skill_Status_DataJson status { get; set; }
		/// <summary>
		/// 軽減
		/// </summary>
		public Skill_Leader_skill_Reduction_DataJson reduction { get; set; }
		/// <summary>
		/// 期間延長
		/// </summary>
		public Skill_Leader_skill_Extension_DataJson @extension { get; set; }
		/// <summary>
		/// 回復量UP
		/// </summary>
		public Skill_Leader_skill_Recovery_DataJson recovery { get; set; }
		/// <summary>
		/// デバフ耐性
		/// </summary>
		public Skill_Leader_skill_Debuff_defence_DataJson debuff_defence { get; set; }
		/// <summary>
		/// デバフ付与
		/// </summary>
		public Skill_Leader_skill_Debuff_granting_DataJson debuff_granting { get; set; }
		/// <summary>
		/// タイプ：combo（コンボ）
		/// </summary>
		public Skill_Leader_skill_Combo_DataJson combo { get; set; }
		/// <summary>
		/// タイプ：piece_decrease（コマ減少）
		/// </summary>
		public Skill_Leader_skill_Piece_decrease_DataJson piece_decrease { get; set; }
	}
}
