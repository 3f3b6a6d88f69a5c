namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// ダメージの計算式。
	/// </summary>
	public enum DamageType
	{
		/// <summary>
		/// NONE is -1, so a zero-initialised value reads as RATE, not NONE.
		/// </summary>
		NONE = -1,
		RATE, // 割合
		FIXING, // 固定値
		TURN_COURCE, // ターン経過
	}
}
