/*
 * Pawn data with names and ranks at the top level. Most numbers sit in nested one-field classes
 * such as level.max or vitality.min, read as pawn.level.max. Every number and nested object is
 * nullable and stays null when unset, so each step of such a chain needs a null check.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Pawn_DataJson
    {
		public string name { get; set; }
		public int? rarity { get; set; }
		public string element { get; set; }
		public string race { get; set; }
		public int? cost { get; set; }
		public int? price { get; set; }
		public Pawn_Level_DataJson level { get; set; }
		public Pawn_Skill_level_DataJson skill_level { get; set; }
		public Pawn_Experience_DataJson experience { get; set; }
		public Pawn_Vitality_DataJson vitality { get; set; }
		public Pawn_Attack_DataJson attack { get; set; }
		public Pawn_Recovery_DataJson recovery { get; set; }
		public Pawn_Skill_DataJson skill { get; set; }
		/// <summary>
		/// A list, so a pawn can have any number of tags, including none.
		/// </summary>
		public List<Pawn_Tag_DataJson> tag { get; set; }
		public Pawn_Status_DataJson status { get; set; }
	}

    public class Pawn_Level_DataJson
    {
		public int? max { get; set; }
	}

    public class Pawn_Skill_level_DataJson
    {
		public int? max { get; set; }
	}

    public class Pawn_Experience_DataJson
    {
		public int? add { get; set; }
	}

    public class Pawn_Vitality_DataJson
    {
		public int? min { get; set; }
	}

    public class Pawn_Attack_DataJson
    {
		public int? min { get; set; }
	}

    public class Pawn_Recovery_DataJson
    {
		public int? min { get; set; }
	}

    public class Pawn_Skill_DataJson
    {
		public int? normal { get; set; }
		public int? leader { get; set; }
	}

    public class Pawn_Tag_DataJson
    {
		public int? id { get; set; }
	}

    /// <summary>
    /// Holds plain current values for vitality, attack and recovery, separate from the min values
    /// in the nested classes above.
    /// </summary>
    public class Pawn_Status_DataJson
    {
		public int? level { get; set; }
		public int? experience { get; set; }
		public int? experience_add { get; set; }
		public int? gold_add { get; set; }
		public int? vitality { get; set; }
		public int? attack { get; set; }
		public int? recovery { get; set; }
	}
}
