/*
 * Reply to lookup by code, with the same result type as DorrotoGiftUserLookupResponse but none of
 * its derived getters.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserLookupByCodeResponse : ResponseBody
	{
		public DorrotoGiftUserLookupByCodeResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public User_User_TableJson result;
	}
}
