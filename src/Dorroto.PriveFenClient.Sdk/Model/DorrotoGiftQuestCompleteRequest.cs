/*
 * Request for the quest-complete call, carrying quest_key and user_id; GetProcedure and
 * GetResponseType tie it to a fixed procedure name and reply type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエストクリア
	/// </summary>
	public class DorrotoGiftQuestCompleteRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// クエストキー
		/// </summary>
		public string  quest_key { get; set; }

		/// <summary>
		/// ユーザーid
		/// </summary>
		public int?  user_id { get; set; }

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.quest.complete";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// Returns the shared static name, so every instance reports the same procedure.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftQuestCompleteResponse);
		}		
	}
}
