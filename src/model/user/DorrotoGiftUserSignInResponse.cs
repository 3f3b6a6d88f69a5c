/*
 * Reply to sign-in; result carries a token string and a nullable int systemdate, and no getters
 * interpret either value.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserSignInResponse : ResponseBody
	{
		public DorrotoGiftUserSignInResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public DorrotoGiftUserSignInResultData result;
	}
    public class DorrotoGiftUserSignInResultData
	{
		public DorrotoGiftUserSignInResultData()
		{
		}

        public string token { get; set; }

        public int? systemdate { get; set; }
	}
}
