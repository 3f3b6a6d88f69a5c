using System;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエストプレイ情報取得
	/// </summary>
	public class DorrotoGiftQuestPlayRequest : RequestParam
	{
		/** サーバーに渡すパラメーター一覧 */

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int?  user_id { get; set; }

		/// <summary>
		/// チーム番号
		/// </summary>
		public int?  team_no { get; set; }

		/// <summary>
		/// クエストID
		/// </summary>
		public int?  quest_id { get; set; }

		/// <summary>
		/// 難易度
		/// </summary>
		public string  difficulty { get; set; }

		/// <summary>
		/// 助っ人ID
		/// </summary>
		public int?  helper_user_id { get; set; }

		/** 使用するプロシージャ名 */
		public static readonly string PROCEDURE = "dorroto.gift.quest.play";

		/**
		 * プロシージャ名を返す
		 */
		public override string GetProcedure()
		{
			// team_no, quest_id, difficulty and helper_user_id have no defaults, so any left unset
			// are null when the request is built.
			return PROCEDURE;
		}

		/**
		 * レスポンス型を返す
		 */
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftQuestPlayResponse);
		}		
	}
}
