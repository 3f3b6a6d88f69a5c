namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// ステータス。
	/// </summary>
	public enum Status
	{
		NONE = -1,

		/// <summary>
		/// ATTACK is 0 and VITALITY is 3; there is no MAX to size arrays by.
		/// </summary>
		ATTACK,				// 攻撃力
		DEFENCE,			// 防御力
		HEAL,				// 回復力
		VITALITY			// 活力
	}
}
