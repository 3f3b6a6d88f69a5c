/*
 * Describes selling pets the user holds. The overrides give the procedure string and the reply
 * class. user_id names the owner, and id lists the user pet ids to sell, so one request can cover
 * several pets.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーの所持するペットを売却
    /// </summary>
    public class DorrotoGiftUserPawnSellRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so id stays null, not an empty list, until a caller assigns one.
        /// </summary>
        public DorrotoGiftUserPawnSellRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userPawn.sell";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserPawnSellResponse);
        }

        /// <value>
        /// ユーザーID
        /// </value>
        /// <remarks>
        /// ユーザーのアプリ上ユニークなID(必須)
        /// </remarks>
        public int? user_id { set; get; }

        /// <value>
        /// user_pawn_id
        /// </value>
        /// <remarks>
        /// 売却したユーザーペットのID（必須）
        /// </remarks>
        public List<int> id { set; get; }

    }
}
