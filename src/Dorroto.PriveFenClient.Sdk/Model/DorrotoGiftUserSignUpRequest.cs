using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// ユーザー仮登録
	/// </summary>
	public class DorrotoGiftUserSignUpRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// ユーザーネーム
		/// </summary>
		public string  name { get; set; }

		/// <summary>
		/// デバイスUID
		/// </summary>
		public string  device_token { get; set; }

		/// <summary>
		/// [gift.user renew仕様] デバイスUID ※ device_tokenにセットしてください
		/// </summary>
		public string  udid { get; set; }

		/// <summary>
		/// デバイス名
		/// </summary>
		public string  device_name { get; set; }

		/// <summary>
		/// os種別
		/// </summary>
		public string  os_type { get; set; }

		/// <summary>
		/// osバージョン
		/// </summary>
		public string  os_version { get; set; }

		/// <summary>
		/// 属性
		/// </summary>
		public string  element { get; set; } = "red";

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.user.signUp";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// element starts as "red". Per the udid doc comment, the device UID belongs in
			// device_token. The other fields have no default and stay null unless set.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftUserSignUpResponse);
		}		
	}
}
