namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 功労球の分類。
	/// </summary>
	public enum SphereCategory
	{
		NONE = -1,
		STATUS_UP,							// ステータスアップ系
		RESIST_ABNORMAL,					// 状態異常耐性UP
		GRANT_ABNORMAL,						// 状態異常付与率UP
		HP_RECOVERY,						// 自動回復系
		DAMAGE_UP,							// 与ダメージUP系
		DAMAGE_REDUCTION,					// 被ダメージ軽減系
		SKILL_REDUCTION,					// スキル待機回数軽減系
		/// <summary>
		/// MAX is 7, the count of real categories counted from STATUS_UP.
		/// </summary>
		MAX
	}
}
