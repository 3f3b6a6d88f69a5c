namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// バフ状態。
	/// </summary>
	public enum BuffState
	{
		/// <summary>
		/// There is no NONE member, so a zero-initialised value reads as STATUS_UP.
		/// </summary>
		STATUS_UP,				// ステータスアップ
		DAMAGE_REDUCTION,		// 被ダメージ軽減
		GRADUALLY_HEAL,			// 一定時間ずつ回復
	}
}
