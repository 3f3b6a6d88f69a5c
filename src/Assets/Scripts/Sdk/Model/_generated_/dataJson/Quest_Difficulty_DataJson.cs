/*
 * Groups the easy, normal and hard settings; each tier has its own class even though all three
 * have the same fields.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 難易度
    /// </summary>
    public class Quest_Difficulty_DataJson
    {
		public Quest_Difficulty_Easy_DataJson easy { get; set; }
		public Quest_Difficulty_Normal_DataJson normal { get; set; }
		public Quest_Difficulty_Hard_DataJson hard { get; set; }
	}
}
