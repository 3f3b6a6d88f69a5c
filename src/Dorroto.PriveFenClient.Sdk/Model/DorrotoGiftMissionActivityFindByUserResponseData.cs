/*
 * Wraps the find-by-user reply, whose result holds one list of mission activity rows exposed
 * through MissionList.
 */
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMissionActivityFindByUserResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMissionActivityFindByUserResultData result;

		public bool IsExistCompleteMission {
			get {
				// True as soon as any row has is_complete set to true; an empty list gives false.
				return result.list.Any (c => c.is_complete.Value);
			}
		}

		public List<Mission_Activity_TableJson> MissionList {
			get {
				return result.list;
			}
		}
	}

	public class DorrotoGiftMissionActivityFindByUserResultData
	{
		public List<Mission_Activity_TableJson> list{get;set;}

	}
}
