/*
 * Maps the JSON "result" of the friend-request list onto a wrapper with two lists, receiver and
 * sender.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendRequestFindByRequestListResponse : ResponseBody
	{
		[JsonName("result")]
		public DorrotoGiftFriendRequestFindByRequestListResultData result;
	
		//リクエスト数
		public int RequestCount
		{
			get
			{
				// RequestCount looks only at receiver entries and ignores sender entries; a null
				// receiver list yields zero.
				if(result.receiver == null)return 0;
				return result.receiver.Count;
			}
		}
	}

	public class DorrotoGiftFriendRequestFindByRequestListResultData
	{
		public List<FriendRequest_TableJson> receiver { get; set; } //申請者情報
		public List<FriendRequest_TableJson> sender { get; set; } //自分が送信したリクエスト情報
	}
}
