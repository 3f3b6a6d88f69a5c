using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Skill Groups
	/// </summary>
	public class DorrotoGiftSkillGroupAllResponse : ResponseBody
	{
		/// <summary>
		/// Maps the reply's "result" object. Its list property is the field name the reply must
		/// use.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftSkillGroupAllResultData result;
	}
	
	/// <summary>
	/// Skill Groups
	/// </summary>
	public class DorrotoGiftSkillGroupAllResultData
	{
		/// <summary>
		/// スキルグループ一覧
		/// </summary>
		public List<Game_Skill_Group_TableJson>  list { get; set; }
	}
}
