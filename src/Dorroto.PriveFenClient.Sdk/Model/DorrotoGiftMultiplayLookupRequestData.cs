/*
 * Parameters for the multiplay lookup call, with DorrotoGiftMultiplayLookupResponse as reply type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayLookupRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.lookup";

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
			return typeof(DorrotoGiftMultiplayLookupResponse);
		}

		/// <summary>ユーザID</summary>
		public int? user_id{ get; set; }
		//テスト用のイベントを対象にするかどうか
		public String is_test { get; set; }
		//有効なイベントのみを対象にするかどうか
		public String is_active { get; set; }

		// コンストラクタ
		public DorrotoGiftMultiplayLookupRequest ()
		{
			// is_test and is_active are strings, not bools, so by default they are sent as the
			// text "false"; user_id gets no default and stays null until set.
			is_test = "false";
			is_active = "false";

		}
	}
}
