/*
 * Request parameters for "dorroto.gift.gacha.findActive", paired with
 * DorrotoGiftGachaFindActiveResponse as its response type. Apart from user_id, every field gets a
 * default in the constructor, so a bare instance already describes a complete search.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftGachaFindActiveRequest : RequestParam
	{
		public static readonly string PROCEDURE = "dorroto.gift.gacha.findActive";
		public override string GetProcedure() { return PROCEDURE; }
		public override Type GetResponseType() { return typeof(DorrotoGiftGachaFindActiveResponse); }

		/// <summary>
		/// ユーザーID
		/// </summary>
		public int? user_id { get; set; }
		/// <summary>
		/// ガチャ種別(登録されているガチャ種別なら全て検索可能)。
		/// </summary>
		public string type { get; set; }
		/// <summary>
		/// ガチャ配列の順序条件指定
		/// </summary>
		public string orderBy__name { get; set; }
		/// <summary>
		/// ガチャ配列の順序条件指定
		/// </summary>
		public string orderBy__type { get; set; }
		/// <summary>
		/// コンテンツ詳細を検索結果に含めない
		/// </summary>
		public bool? without_contents { get; set; }
		/// <summary>
		/// チュートリアルガチャを検索しないよう制御
		/// </summary>
		public bool? without_tutorial { get; set; }

		/// <summary>
		/// A bare instance searches type "all", sorted by start_at in descending order, without
		/// contents and without tutorial gachas. user_id stays null, and callers overwrite any of
		/// these after construction.
		/// </summary>
		public DorrotoGiftGachaFindActiveRequest()
		{
			type = "all";
			orderBy__name = "start_at";
			orderBy__type = "descending";
			without_contents = true;
            without_tutorial = true;
		}
	}
}
