/*
 * Fetches battle log records for an encounter in steps, with
 * DorrotoGiftMultiplayReceiveLogResponse as reply type. The constructor sets offset to 0. A caller
 * that already holds 20 records sends offset 20 to continue after them.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	//ログリスト
	//送信データ：encounter_id
	//		:offset=現在までに受け取ったレコード数（初回取得の場合は0）
	public class DorrotoGiftMultiplayReceiveLogRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.receiveLog";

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
			return typeof(DorrotoGiftMultiplayReceiveLogResponse);
		}

		//遭遇ID
		public int? encounter_id { get; set; }

		//現在までに受け取ったレコード数（初回取得の場合は0）
		public int? offset { get; set; }

		//コンストラクタ
		public DorrotoGiftMultiplayReceiveLogRequest ()
		{
			//デフォルト値
			offset = 0;
		}
	}
}
