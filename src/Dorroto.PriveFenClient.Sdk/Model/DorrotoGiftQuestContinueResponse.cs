/*
 * Reply to the quest-continue call; its result is read as an untyped list of objects.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエストコンティニュー
	/// </summary>
	public class DorrotoGiftQuestContinueResponse : ResponseBody
	{
		[JsonName("result")]
		public List<object> result;
	}
}
