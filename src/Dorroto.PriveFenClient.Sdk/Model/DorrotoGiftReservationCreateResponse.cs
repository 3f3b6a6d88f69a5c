/*
 * Reply to the reservation-create call; "result" is bound by JsonName into an untyped object list.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 予約情報生成
	/// </summary>
	public class DorrotoGiftReservationCreateResponse : ResponseBody
	{
		[JsonName("result")]
		public List<object> result;
	}
}
