namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// スキル設定
    /// </summary>
    public class Skill_DataJson
    {
		public int? effect { get; set; }
		/// <summary>
		/// スキル名表示のタイミングでSE再生
		/// </summary>
		public int? sound { get; set; }
		/// <summary>
		/// ターン指定
		/// </summary>
		public int? turn { get; set; }
		/// <summary>
		/// 対象コマ指定
		/// </summary>
		public int? piece_count { get; set; }
		public int? damage_limit { get; set; }
		/// <summary>
		/// リーダースキル
		/// </summary>
		public Skill_Leader_skill_DataJson leader_skill { get; set; }
		/// <summary>
		/// ノーマルスキル
		/// </summary>
		public Skill_Normal_skill_DataJson normal_skill { get; set; }
		/// <summary>
		/// エネミースキル
		/// </summary>
		public Skill_Enemy_skill_DataJson enemy_skill { get; set; }
	}
}
