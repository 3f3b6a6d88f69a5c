/*
 * Conditions for the hard tier: optional detail text plus element and race flags, matching the
 * easy and normal condition classes.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Difficulty_Hard_Conditions_DataJson
    {
		/// <summary>
		/// 補足内容を掲示する場合のテキスト
		/// </summary>
		public string detail { get; set; }
		public Quest_Difficulty_Hard_Conditions_Element_DataJson element { get; set; }
		public Quest_Difficulty_Hard_Conditions_Race_DataJson race { get; set; }
	}
}
