/*
 * Response whose result is kept as an untyped List<object>, with no typed accessors; callers read
 * the items themselves.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserSetResponse : ResponseBody
	{
		public DorrotoGiftUserSetResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public List<object> result;
	}
}
