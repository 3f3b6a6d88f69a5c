/*
 * Parameters for the recording call, carrying only the user and raid event IDs, with
 * DorrotoGiftMultiplayRecordingResponse as reply type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayRecordingRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.recording";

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
			return typeof(DorrotoGiftMultiplayRecordingResponse);
		}

		//ユーザID
		public int? user_id {
			get;
			set;
		}

		//コンテラポレーションのID
		public int? raid_event_id {
			// Both IDs are left null by the constructor and stay null until the caller assigns
			// them.
			get;
			set;
		}
		//コンストラクタ
		public DorrotoGiftMultiplayRecordingRequest ()
		{
		}
	}
}
