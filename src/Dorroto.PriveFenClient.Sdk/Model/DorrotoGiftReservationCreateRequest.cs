using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 予約情報生成
	/// </summary>
	public class DorrotoGiftReservationCreateRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// email
		/// </summary>
		public string  email { get; set; }

		/// <summary>
		/// ユーザー os 機種情報 (/^(android|ios|desktop|unknown)$/)
		/// </summary>
		public string  os_type { get; set; } = "unknown";

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.reservation.create";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// os_type starts as "unknown", which is one of the values its pattern allows. email
			// has no default.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftReservationCreateResponse);
		}		
	}
}
