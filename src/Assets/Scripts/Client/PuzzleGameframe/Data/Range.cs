namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 効果範囲。
	/// </summary>	
	public enum Range
	{
		/// <summary>
		/// NONE is -1, so a zero-initialised range reads as SINGLE, not ALL.
		/// </summary>
		NONE = -1,

		SINGLE,
		ALL
	}
}
