namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 状態異常。
	/// </summary>
	public enum StateAbnomal
	{
		NONE = -1,
		/// <summary>
		/// POISON through ILLNESS run 0 to 4 here but 1 to 5 in DeBuffState, so a plain cast
		/// between them is off by one.
		/// </summary>
		POISON,				// 毒  (0)
		SEALED,				// 封印(1)
		PARALYSIS,			// 麻痺 (2)
		INJURY,				// 怪我 (3)
		ILLNESS,			// 病    (4)
		MAX					// 状態異常最大数
	}
}
