/*
 * Reply to the challenge call, with the same three parts as the battle-continue reply: encounter,
 * pool entries and battle log.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayChallengeResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayChallengeResultData result;
	}

	public class DorrotoGiftMultiplayChallengeResultData
	{
		public Encounter_TableJson encounter { get; set; }

		public List<Game_PoolForBattle_TableJson> pool { get; set; }

		public List<Battlelog_TableJson> battlelog { get; set; }
	}
}
