/*
 * Request parameters for "dorroto.gift.gacha.findActiveByGachaId", paired with
 * DorrotoGiftGachaFindActiveByGachaIdResponse as its response type. It carries a gacha master id
 * and an optional user id. No constructor sets either one, so both start null and the user id is
 * left out unless the caller assigns it.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftGachaFindActiveByGachaIdRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.gacha.findActiveByGachaId";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftGachaFindActiveByGachaIdResponse); }

		/// <summary>
		/// ユーザーID
		/// 値が指定された場合はユーザーデータを付加して返す
		/// 指定ない場合はユーザーデータを付加せずに返す
		/// 専用ページのうち、ユーザー保有ポイントを最新に保ちたいところ(ガチャページ)やペイントページでこの値を入れる
		/// ユーザー保有ポイントが不要なところ(初登場限定用など)では入れない
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// ガチャマスタID
		/// </summary>
		public int? id { get; set; }
	}
}
