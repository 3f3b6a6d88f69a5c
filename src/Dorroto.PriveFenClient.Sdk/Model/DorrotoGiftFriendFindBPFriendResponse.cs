/*
 * Maps the JSON "result" of the BP-friend lookup onto a wrapper whose list holds friend rows, and
 * adds a count and the raw list on top of it.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendFindBPFriendResponse : ResponseBody
	{
		[JsonName("result")]
		public DorrotoGiftFriendFindBPFriendResultData result;
	
		//フレンド数
		public int FriendListCount
		{
			get{
				// A null list counts as zero friends, but FriendList still hands back that null
				// list.
				if(result.list == null) return 0;
				return result.list.Count;
			}
		}
		//フレンド情報
		public List<User_Box_Friend_TableJson> FriendList
		{
			get{ return result.list; }
		}
	}

	public class DorrotoGiftFriendFindBPFriendResultData
	{
		public List<User_Box_Friend_TableJson> list { get; set; } //フレンド一覧
	}
}
