namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// デバフ状態。
	/// </summary>
	public enum DeBuffState
	{
		NONE = -1,
		/// <summary>
		/// STATUS_DOWN takes 0, so POISON through ILLNESS run 1 to 5, one above StateAbnomal.
		/// </summary>
		STATUS_DOWN,				// ステータスダウン
		POISON,						// 毒  (1)
		SEALED,						// 封印(2)
		PARALYSIS,					// 麻痺 (3)
		INJURY,						// 怪我 (4)
		ILLNESS,					// 病    (5)
		MAX							// 状態異常最大数
	}
}
