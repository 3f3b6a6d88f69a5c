/*
 * Reply to the findHelper request: result holds two lists of full user records, general and
 * friends, kept apart with no getters to merge or filter them.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserFindHelperResponse : ResponseBody
	{
		public DorrotoGiftUserFindHelperResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public DorrotoGiftUserFindHelperResultData result;
	}
    public class DorrotoGiftUserFindHelperResultData
	{
		public DorrotoGiftUserFindHelperResultData()
		{
		}

        public List<User_User_TableJson> general { get; set; }

        public List<User_User_TableJson> friends { get; set; }
	}
}
