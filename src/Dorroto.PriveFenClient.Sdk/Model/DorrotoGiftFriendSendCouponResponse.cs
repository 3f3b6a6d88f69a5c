/*
 * Holds the send-coupon reply: a response body whose result carries gift points, user data and a
 * boosted flag.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftFriendSendCouponResponse : ResponseBody
	{
		/// <summary>
		/// JsonFx fills this field from the JSON key "result".
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftFriendSendCouponResultData result;
	}
	public class DorrotoGiftFriendSendCouponResultData
	{
		public int? gift_point { get; set; }
		public User_UserData_TableJson user_data { get; set; }
		public bool? is_boosted { get; set; }
	}
}
