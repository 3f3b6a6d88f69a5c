/*
 * Parameters for the multiplay challenge call against a raid event, naming
 * DorrotoGiftMultiplayChallengeResponse as reply type. It mirrors the battle-continue request but
 * targets a raid_event_id instead of an encounter.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayChallengeRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.challenge";

		/// <summary>全てのリクエストはこのメソッドをオーバーライド定義すること！</summary>
		/// <returns>プロシージャー名</returns>
		public override string GetProcedure ()
		{
			return PROCEDURE;
		}

		/// <summary>全てのリクエストはこのメソッドをオーバーライド定義すること！</summary>
		/// <returns>レスポンスの型</returns>
		public override Type GetResponseType ()
		{
			return typeof(DorrotoGiftMultiplayChallengeResponse);
		}

		//User ID
		public int? user_id {
			get;
			set;
		}

		//Raid event ID
		public int? raid_event_id {
			get;
			set;
		}

		//Attack helper only,Such as : "att_uniq_id|1_1_uniq_id|1_2_uniq_id|1_3_uniq_id|2_1_uniq_id|2_2_uniq_id|2_3_uniq_id|3_1_uniq_id|3_2_uniq_id|3_3"
		public String battle_point {
			// Pipe-separated string sent unchanged, laid out as in the example above.
			get;
			set;
		}

		public int? set_user_team_no {
			get;
			set;
		}

		//コンストラクタ
		public DorrotoGiftMultiplayChallengeRequest ()
		{
			// Defaults to team 1, so the request carries a team number unless a caller clears it.
			set_user_team_no = 1;
		}
	}
}
