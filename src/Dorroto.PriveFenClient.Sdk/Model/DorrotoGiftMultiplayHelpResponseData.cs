/*
 * Reply to the help call: the encounter state plus a list of rescue rows.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayHelpResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayHelpResultData result;
	}

	public class DorrotoGiftMultiplayHelpResultData
	{
		//遭遇情報

		public Encounter_TableJson encounter { get; set; }

		public List<Rescue_TableJson> list { get; set; }
	}
}
