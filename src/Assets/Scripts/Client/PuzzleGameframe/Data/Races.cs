namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 種族
	/// </summary>
	public enum Races
	{
		NONE = -1,
		/// <summary>
		/// There is no MAX member; GOD, the last value, is 3.
		/// </summary>
		SPIRIT = 0, // 精霊
		DEVIL,		// 悪魔
		DRAGON,		// 龍
		GOD,		// 神
	}
}
