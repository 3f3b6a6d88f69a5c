/*
 * Reply to the battle-log call; the result's battle_log property holds the log entries.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayBattleLogResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayBattleLogResultData result;
	}

	public class DorrotoGiftMultiplayBattleLogResultData
	{
		public List<Battlelog_TableJson> battle_log { get; set; }
	}
}
