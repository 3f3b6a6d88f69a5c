/*
 * Names four enemy slots, 0 to 3; MAX equals four, NONE is -1.
 */
namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 敵スロット。
	/// </summary>
	public enum EnemySlot
	{
		NONE = -1,

		SLOT_0,
		SLOT_1,
		SLOT_2,
		SLOT_3,
		MAX
	}
}
