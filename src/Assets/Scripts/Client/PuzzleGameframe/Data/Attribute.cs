namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 属性
	/// </summary>
	public enum Attribute
	{
		NONE = -1,

		/// <summary>
		/// FIRE through DARK are 0 to 4, the same numbers as PieceColor and the Define PIECE_*
		/// constants.
		/// </summary>
		FIRE = 0,		// 火
		WATER,			// 水
		WIND,			// 風
		LIGHT,			// 光
		DARK,			// 闇
		MAX
	}
}
