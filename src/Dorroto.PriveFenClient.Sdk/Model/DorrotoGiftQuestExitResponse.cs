/*
 * Reply to the quest-exit call, keeping the JSON "result" field as an untyped object list.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエスト終了
	/// </summary>
	public class DorrotoGiftQuestExitResponse : ResponseBody
	{
		[JsonName("result")]
		public List<object> result;
	}
}
