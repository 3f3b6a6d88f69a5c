/*
 * Parameters reported when a multiplay battle ends: damage dealt and taken, the turn reached, and
 * whether the player lost or gave up, with DorrotoGiftMultiplayBattleEndResponse as reply type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayBattleEndRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.battleEnd";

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
			return typeof(DorrotoGiftMultiplayBattleEndResponse);
		}

		//ユーザID
		public int? user_id {
			get;
			set;
		}

		//遭遇ID
		public int? encounter_id {
			get;
			set;
		}

		//自分の与えたダメージ
		public int? attack_damage {
			get;
			set;
		}

		//自分の受けたダメージ
		public int? defence_damage {
			get;
			set;
		}

		//現在何ターン目か
		public int? turn {
			get;
			set;
		}

		//負けたか
		public bool? is_lose {
			get;
			set;
		}

		//逃げたか
		public bool? is_giveup {
			get;
			set;
		}

		//コンストラクタ
		public DorrotoGiftMultiplayBattleEndRequest ()
		{
			//デフォルト値
			attack_damage = 0;
			// Defaults describe a first-turn battle with no damage either way and neither loss nor
			// give-up; user_id and encounter_id get no default and stay null until set.
			defence_damage = 0;
			turn = 1;
			is_lose = false;
			is_giveup = false;
		}
	}
}
