/*
 * Reply to the stamina recovery request; result stays an untyped List<object> and no getters
 * interpret its items.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserDataRecoverStaminaResponse : ResponseBody
	{
		public DorrotoGiftUserDataRecoverStaminaResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public List<object> result;
	}
}
