/*
 * Maps the pawnTag all response: the JSON result is bound to a result-data object and PawnTagList
 * returns its list without copying.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.pawnTag.all'のレスポンス
	/// </summary>
	public class DorrotoGiftPawnTagAllResponse : ResponseBody
	{

		[JsonName("result")]
		public DorrotoGiftPawnTagAllResultData result;

        //TAG取得
        public List<Game_PawnTag_TableJson> PawnTagList
        {
            // Dereferences result unguarded, so it is usable only once the response has been
            // deserialized.
            get { return result.list; }
        }

    }

	/// <summary>
	/// 'dorroto.gift.pawnTag.all'のレスポンスのresult部
	/// </summary>
	public class DorrotoGiftPawnTagAllResultData
	{
		public List<Game_PawnTag_TableJson> list { get; set; }
	}

}
