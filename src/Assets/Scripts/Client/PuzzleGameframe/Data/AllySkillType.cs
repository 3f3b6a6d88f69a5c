namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 味方スキルタイプ。
	/// </summary>
	public enum AllySkillType
	{
		/// <summary>
		/// NONE sits at -1 so the first real type, ATTACK, is 0 and MAX equals 13, the count of
		/// real types.
		/// </summary>
		NONE = -1,

		ATTACK,						// 魔法攻撃
		STATUS_ALLY_ATTACK,			// ステータスアップ(味方攻撃力)
		STATUS_ALLY_RECOVERY,		// ステータスアップ(味方回復力)
		STATUS_ENEMY_ATTACK,		// ステータスアップ(敵攻撃力)
		STATUS_ENEMY_DEFENCE,		// ステータスアップ(敵防御力)
		REDUCTION,					// 被ダメージ軽減
		RECOVERY,					// 一定時間毎に割り合い回復
		EXTENSION,					// 猶予時間
		DEBUFF_RELEASE,				// 状態異常解除
		DEBUFF_DEFENCE,				// 一定の状態異常耐性をUP
		DEBUFF_GRANTING,			// 一定の状態異常を付与
		PIECE_CONVERSION,			// ピース変換
		COMBO,						// コンボ
		MAX
	}
}
