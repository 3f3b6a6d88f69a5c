namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// チュートリアルの状態。
	/// </summary>
	public enum TutorialState
	{
		/// <summary>
		/// NONE is -1, so a zero-initialised value reads as ATTACK.
		/// </summary>
		NONE  = -1,

		ATTACK,		// 攻撃系
		HEAL,		// 回復系
		COMBO,		// コンボ
		MIRACLE,	// 奇跡ピース
		ATTR_ENEMY,	// 敵属性
		ATTR_PIECE,	// ピース属性
		SKILL,		// スキル
	}
}
