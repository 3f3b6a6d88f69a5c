/*
 * Reply to the swear word check; result is an untyped List<object>, so each item arrives as object
 * and must be cast.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserSwearWordCheckResponse : ResponseBody
	{
		public DorrotoGiftUserSwearWordCheckResponse()
		{
		}
		
		/// <summary>
		/// 返却値 : string型配列
		/// </summary>
		[JsonName("result")]
		public List<object> result;
	}
}
