/*
 * Maps the pawnGroup all response: the JSON result becomes a result-data object and PawnGroupList
 * returns its list reference, which needs result to be set.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.pawnGroup.all'のレスポンス
	/// </summary>
	public class DorrotoGiftPawnGroupAllResponse : ResponseBody
	{

		[JsonName("result")]
		public DorrotoGiftPawnGroupAllResultData result;

        //グループ取得
        public List<Game_PawnGroup_TableJson> PawnGroupList
        {
            get { return result.list; }
        }

    }

	/// <summary>
	/// 'dorroto.gift.pawnGroup.all'のレスポンスのresult部
	/// </summary>
	public class DorrotoGiftPawnGroupAllResultData
	{
		/// <summary>
		/// Holds the group entries exactly as deserialized, in the order they arrived.
		/// </summary>
		public List<Game_PawnGroup_TableJson> list { get; set; }
	}

}
