/*
 * Names six ally slots, 0 to 5; MAX equals six, NONE is -1.
 */
namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 味方スロット。
	/// </summary>
	public enum AllySlot
	{
		NONE = -1,

		SLOT_0 = 0,
		SLOT_1,
		SLOT_2,
		SLOT_3,
		SLOT_4,
		SLOT_5,
		MAX
	}
}
