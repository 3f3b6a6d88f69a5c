/*
 * Reply to the attack call: the result carries the damage figure, the battle log entries and the
 * updated encounter state.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayAttackResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayAttackResultData result;
	}

	public class DorrotoGiftMultiplayAttackResultData
	{
		//攻撃ダメージ

		public int? damage { get; set; }

		//バトルログ

		public List<Battlelog_TableJson> battlelog { get; set; }

		//遭遇情報

		public Encounter_TableJson encounter { get; set; }
	}
}
