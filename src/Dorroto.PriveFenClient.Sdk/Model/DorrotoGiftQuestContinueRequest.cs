using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエストコンティニュー
	/// </summary>
	public class DorrotoGiftQuestContinueRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// クエストキー
		/// </summary>
		public string  quest_key { get; set; }

		/// <summary>
		/// user_id
		/// </summary>
		public int?  user_id { get; set; }

		/// <summary>
		/// 挑戦回数（指定がない場合は1が代入されます）
		/// </summary>
		public int?  battle_count { get; set; } = 1;

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.quest.continue";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// battle_count starts at 1, so a continue sent without setting it reports one attempt.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftQuestContinueResponse);
		}		
	}
}
