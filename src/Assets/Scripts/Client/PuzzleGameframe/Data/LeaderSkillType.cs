namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// リーダースキルタイプ。
	/// </summary>
	public enum LeaderSkillType
	{
		/// <summary>
		/// There is no MAX member here, unlike AllySkillType; the last value, PIECE_DECREASE, is 9.
		/// </summary>
		NONE = -1,

		STATUS_ATTACK,			// ステータスアップ(攻撃力)
		STATUS_VITALITY,		// ステータスアップ(体力)
		STATUS_RECOVERY,		// ステータスアップ(回復力)
		REDUCTION,				// 被ダメージ軽減
		EXTENSION,				// 時間延長
		RECOVERY,				// 回復
		DEBUFF_DEFENCE,			// 状態異常耐性底上げ
		DEBUFF_GRANTING,		// 状態異常付与率アップ
		COMBO,					// コンボ補正倍率アップ
		PIECE_DECREASE,			// おじゃま劣化
	}
}
