namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// アニメーションステート。
	/// </summary>
	public enum AnimationState
	{

		/// <summary>
		/// There is no NONE member, so a zero-initialised value reads as STANDBY.
		/// </summary>
		STANDBY,			// 待機
		ACTION,				// 行動
		SKILL,				// スキル
		ATTACK,				// 攻撃
		IDLE,				// 休憩
		FINISH,				// ゲーム終了

	}
}
