namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// ピースカラー。
	/// 属性をベースに独自定義。
	/// </summary>
	public enum PieceColor
	{
		NONE = -1,

		FIRE = 0,		// 火(赤)
		WATER,			// 水(青)
		WIND,			// 風(黄)
		LIGHT,			// 光(紫)
		DARK,			// 闇(灰)
		LIFE,			// 回復(緑)
		MIRACLE,		// 奇跡(白)
		JAMMING,		// 麻痺(桃)
		BOMB,			// 爆弾(虹)
		FREEZE,			// 封印(水)

		// 盤面の出現率の並び (red, blue, green, yellow, purple, heal)
		ELEMENT_RED = 0, ELEMENT_BLUE, ELEMENT_GREEN, ELEMENT_YELLOW, ELEMENT_PURPLE, ELEMENT_HEAL,
		/// <summary>
		/// These aliases share values with earlier members, so a switch cannot list both names as
		/// case labels.
		/// </summary>
		WALL = JAMMING,	// お邪魔
		JAMMER = JAMMING
	}
}
