/*
 * Pairs a makeMapID request with its response: the request sends user_code, client_key and
 * noah_id, and GetResponseType names the response class below.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.noah.makeMapID'のリクエスト
	/// </summary>
	public class DorrotoGiftNoahMakeMapIDRequest: RequestParam
	{

		//クラス共通処理
		public static readonly string PROCEDURE = "dorroto.gift.noah.makeMapID";

		public override string GetProcedure()
		{
			return PROCEDURE;
		}

		public override System.Type GetResponseType()
		{
			return typeof(DorrotoGiftNoahMakeMapIDResponse);
		}

		/// <summary>
		/// UserCode
		/// </summary>
		public string user_code { get; set; }

		/// <summary>
		/// クライアント側のキー
		/// </summary>
		public string client_key { get; set; }

		/// <summary>
		/// ノアID
		/// </summary>
		public string noah_id { get; set; }
	}

	/// <summary>
	/// 'dorroto.gift.noah.makeMapID'のレスポンス
	/// </summary>
	public class DorrotoGiftNoahMakeMapIDResponse : ResponseBody
	{

		/// <summary>
		/// Result stays an untyped object list, so each element must be cast by the caller;
		/// JsonName binds it to the JSON key result.
		/// </summary>
		[JsonName("result")]
		public List<object> result;

	}

}
