/*
 * Holds the bonus list of one quest_bonus record, the record that a quest's bonus ID fields point
 * to.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ボーナスリスト
    /// </summary>
    public class Quest_bonus_DataJson
    {
		public List<Quest_bonus_Bonus_list_DataJson> bonus_list { get; set; }
	}
}
