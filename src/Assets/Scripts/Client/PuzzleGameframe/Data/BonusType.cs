namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	///  ボーナスタイプ。
	/// </summary>
	public enum BonusType
	{
		/// <summary>
		/// NONE is -1, so a zero-initialised bonus reads as GOLD rather than none.
		/// </summary>
		NONE = -1,	// 無し

		GOLD,	// ゴッドマネー
		CRYSTAL,	// クリスタル
		PAWN,	// ギフチャレポーン
		SPHERE,	// 功労球
		COUPON,	// スペシャルクーポン
	}
}
