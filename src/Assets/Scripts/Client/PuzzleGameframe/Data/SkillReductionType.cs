/*
 * Two skill-count reduction kinds, 0 and 1, with NONE as -1.
 */
namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// スキル最大回数軽減タイプ。
	/// </summary>	
	public enum SkillReductionType
	{
		NONE = -1,

		INITIAL,
		EVERY_TURN,
	}
}
