/*
 * Lists three auto-recovery kinds, numbered 0 to 2, with NONE as -1.
 */
namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 自動回復タイプ。
	/// </summary>	
	public enum RecoveryType
	{
		NONE = -1,

		TURN_COURCE,
		DAMAGE,
		VANISH_PIECE,
	}
}
