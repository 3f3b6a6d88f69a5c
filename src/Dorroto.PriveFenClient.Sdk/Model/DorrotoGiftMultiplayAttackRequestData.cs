/*
 * Parameters for the multiplay attack call: the user, the encounter being attacked and the damage
 * dealt, paired with DorrotoGiftMultiplayAttackResponse as reply type. No defaults are set, so
 * each value stays null until assigned.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayAttackRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.Attack";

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
			return typeof(DorrotoGiftMultiplayAttackResponse);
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

		//ダメージ
		public int? damage {
			get;
			set;
		}

		//コンストラクタ
		public DorrotoGiftMultiplayAttackRequest ()
		{
		}
	}
}
