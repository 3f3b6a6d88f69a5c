namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 対象。
	/// </summary>
	public enum Target
	{
		/// <summary>
		/// There is no NONE member, so a zero-initialised value means SELF.
		/// </summary>
		SELF,	// 自身
		ALLY,	// 味方
		ENEMY	// 相手
	}
}
