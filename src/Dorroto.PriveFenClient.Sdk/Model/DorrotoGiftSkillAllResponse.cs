/*
 * Reply holding the skill list, with SkillList as a shortcut to result.list.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Skills
	/// </summary>
	public class DorrotoGiftSkillAllResponse : ResponseBody
	{
		[JsonName("result")]
		public DorrotoGiftSkillAllResultData result;

		public List<Game_Skill_TableJson> SkillList
		{
			get
			{
				// Hands back the deserialized list itself, not a copy; throws
				// NullReferenceException if result is null.
				return result.list;
			}
		}
	}
	
	/// <summary>
	/// Skills
	/// </summary>
	public class DorrotoGiftSkillAllResultData
	{
		/// <summary>
		/// スキル一覧
		/// </summary>
		public List<Game_Skill_TableJson>  list { get; set; }
	}
}
