using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Skill Conditions
	/// </summary>
	public class DorrotoGiftSkillConditionAllResponse : ResponseBody
	{
		/// <summary>
		/// Maps the reply's "result" object. Its list property is the field name the reply must
		/// use.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftSkillConditionAllResultData result;
	}
	
	/// <summary>
	/// Skill Conditions
	/// </summary>
	public class DorrotoGiftSkillConditionAllResultData
	{
		/// <summary>
		/// スキル条件一覧
		/// </summary>
		public List<Game_Skill_Condition_TableJson>  list { get; set; }
	}
}
