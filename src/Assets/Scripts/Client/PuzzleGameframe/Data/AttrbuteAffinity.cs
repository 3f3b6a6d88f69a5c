namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 属性相性
	/// </summary>
	public enum AttrbuteAffinity
	{
		/// <summary>
		/// WEAK is -1, so a zero-initialised affinity reads as NORMAL and UNFAVORABLE is 1.
		/// </summary>
		WEAK = -1,
		NORMAL,
		UNFAVORABLE
	}
}
