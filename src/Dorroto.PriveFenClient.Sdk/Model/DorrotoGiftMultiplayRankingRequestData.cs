/*
 * Requests one page of a raid event's ranking for a user. offset is the start position and limit
 * the number of records asked for, with DorrotoGiftMultiplayRankingResponse as reply type. Nothing
 * has a default, so all four values are null until assigned.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayRankingRequest : RequestParam
	{
		// プロシージャー名
		public static readonly string PROCEDURE = "dorroto.gift.multiplay.ranking";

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
			return typeof(DorrotoGiftMultiplayRankingResponse);
		}

		/// <summary>ユーザID</summary>
		public int? user_id{ get; set; }

		/// <summary>コンテラポレーションのID</summary>
		public int? raid_event_id{ get; set; }

		///<summary>取得開始位置</summary>
		public int? offset{ get; set; }

		///<summary>送信要求レコード数</summary>
		public int? limit{ get; set; }


		//コンストラクタ
		public DorrotoGiftMultiplayRankingRequest ()
		{
		}
	}
}
