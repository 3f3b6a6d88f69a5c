/*
 * Reply to the receive-log call: the batch of battle log entries and the current encounter state.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayReceiveLogResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayReceiveLogResultData result;
	}

	public class DorrotoGiftMultiplayReceiveLogResultData
	{
		public List<Battlelog_TableJson> battlelog { get; set; }

		public Encounter_TableJson encounter { get; set; }
	}
}
