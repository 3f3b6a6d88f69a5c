/*
 * Request for the full story list; on_cache defaults to the string "true", and the procedure name
 * and reply type are fixed per class.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// ストーリー情報リスト取得
	/// </summary>
	public class DorrotoGiftStoryAllRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// サーバ | クライアント情報をキャッシュで取得するか
		/// </summary>
		public string  on_cache { get; set; } = "true";

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.story.all";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// Static field, so all instances report the same procedure.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftStoryAllResponse);
		}		
	}
}
