/*
 * Reply to sign-up; result carries the new user's id and code together with secret, token and
 * systemdate, the last two matching what sign-in returns. All fields are plain properties with no
 * checks, and the numbers are nullable ints.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserSignUpResponse : ResponseBody
	{
		public DorrotoGiftUserSignUpResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public DorrotoGiftUserSignUpResultData result;
	}
    public class DorrotoGiftUserSignUpResultData
	{
		public DorrotoGiftUserSignUpResultData()
		{
		}

        /// <summary>
        /// ユーザID
        /// </summary>
        public int? id { get; set; }

        /// <summary>
        /// ユーザコード
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 新しい暗号化鍵情報
        /// </summary>
        public string secret { get; set; }

        /// <summary>
        /// トークン
        /// </summary>
        public string token { get; set; }

        /// <summary>
        /// サーバーの日付
        /// </summary>
        public int? systemdate { get; set; }
	}
}
