/*
 * Request for the no-data variant of the quest status lookup; its procedure string differs from
 * the plain findAllQuestWithPlayStatus request by the NoData suffix, and only user_id is sent.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.playQuest.findAllQuestWithPlayStatus'のストーリーデータなしリクエスト
	/// </summary>
	public class DorrotoGiftPlayQuestFindAllQuestWithPlayStatusNoDataRequest: RequestParam
	{

		//クラス共通処理
		public static readonly string PROCEDURE = "dorroto.gift.playQuest.findAllQuestWithPlayStatusNoData";

		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		/// <summary>
		/// Selects the NoData response type, not the plain one.
		/// </summary>
		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftPlayQuestFindAllQuestWithPlayStatusNoDataResponse);
		}

		/// <summary>
		/// ユーザID
		/// </summary>
		public int? user_id { get; set; }
	}
}
