/*
 * Sign-in request carrying a user id and an authentication code, tied by its overrides to the
 * signIn procedure and DorrotoGiftUserSignInResponse.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// ユーザーログイン
	/// </summary>
	public class DorrotoGiftUserSignInRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int?  id { get; set; }

		/// <summary>
		/// ユーザー認証キー
		/// </summary>
		public string  code { get; set; }

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.user.signIn";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// Returns the static name shared by every instance.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			// Pairs the request with the reply type for the same procedure.
			return typeof(DorrotoGiftUserSignInResponse);
		}		
	}
}
