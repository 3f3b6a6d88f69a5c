/*
 * Reply to the battle-end call. Besides the final encounter state it returns rescue rows,
 * encounter and raid-event summaries, a list of bonuses and this player's own battle result.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayBattleEndResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayBattleEndResultData result;
	}

	public class DorrotoGiftMultiplayBattleEndResultData{
		//遭遇情報
		public Encounter_TableJson encounter{ get; set; }

		public List<Rescue_TableJson> rescue{ get; set; }

		public EncounterSummary_TableJson encounter_summary{ get; set; }

		public RaidEventSummary_TableJson raid_event_summary { get; set; }

		/// <summary>
		/// Each bonus entry has a type, an optional item_id or amount, and display fields (url,
		/// head, title, level); every field is nullable.
		/// </summary>
		public List<BattleEnd_Bonus> bonus { get; set; }

		/// <summary>
		/// The player's own attack damage and contribution for this battle.
		/// </summary>
		public BattleEnd_Battle_Result battle_result { get; set; }
	}

	//結果ボーナス
	public class BattleEnd_Bonus
	{
		public String url { get; set; }

		public String type { get; set; }

		public int? item_id { get; set; }

		public int? amount { get; set; }

		public String head { get; set; }

		public String title { get; set; }

		public int? level { get; set; }
	}


	//戦闘情報
	public class BattleEnd_Battle_Result
	{
		public int? attack_damage { get; set; }

		public int? contribution { get; set; }
	}
}
