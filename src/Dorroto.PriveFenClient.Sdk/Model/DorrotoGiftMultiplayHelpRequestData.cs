/*
 * Asks for the help list of one encounter, sending only encounter_id, which has no default and is
 * null until set; the reply type is DorrotoGiftMultiplayHelpResponse.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	//ヘルプリスト
	//送信データ：encounter_id
	public class DorrotoGiftMultiplayHelpRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.Help";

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
			return typeof(DorrotoGiftMultiplayHelpResponse);
		}

		//遭遇ID
		public int? encounter_id { get; set; }


		//コンストラクタ
		public DorrotoGiftMultiplayHelpRequest ()
		{
		}
	}
}
