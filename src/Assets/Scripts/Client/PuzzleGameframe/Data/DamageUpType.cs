namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// ダメージのUP条件。
	/// </summary>
	public enum DamageUpType
	{
		/// <summary>
		/// NONE is -1, so a zero-initialised value reads as ATTRIBULE.
		/// </summary>
		NONE = -1,
		ATTRIBULE, // 属性有利
		RACE, // 種族有利
		COMBO, // コンボ
	}
}
