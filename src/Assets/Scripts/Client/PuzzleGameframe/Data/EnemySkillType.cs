namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 敵スキルタイプ。
	/// </summary>
	public enum EnemySkillType
	{
		NONE = -1,

		/// <summary>
		/// These values differ from AllySkillType: REDUCTION is 3 here but 5 there, and MAX is 9.
		/// </summary>
		ATTACK,						// 攻撃
		STATUS_ATTACK,				// ステータスアップ(攻撃力)
		STATUS_DEFENCE,				// ステータスアップ(防御力)
		REDUCTION,					// 被ダメージ軽減
		RECOVERY,					// 一定時間毎に割り合い回復
		DEBUFF_RELEASE,				// 状態異常解除
		DEBUFF_DEFENCE,				// 一定の状態異常耐性をUP
		DEBUFF_GRANTING,			// 一定の状態異常を付与
		PIECE_PLACEMENT,			// ピースを設置
		MAX
	}
}
