/*
 * Raw badge fields as received; every value is nullable, and DorrotoGiftUserDataBadgeResponse
 * calls Value on them, so a null field throws there. user_data is carried but none of that
 * response's getters read it.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserDataBadgeResultData
	{
		public DorrotoGiftUserDataBadgeResultData()
		{
		}

        public bool? raid_event { get; set; }

        public int? rescue { get; set; }

        public int? userPresent { get; set; }

        public int? friend_request { get; set; }

        public int? user_gift { get; set; }

        public int? mission_day { get; set; }

        public int? mission_all { get; set; }

        public bool? isValidCampaign { get; set; }

        public bool? is_crystal_sale { get; set; }

        public long? last_limited_end_at { get; set; }

        public User_UserData_TableJson user_data { get; set; }
	}
}
