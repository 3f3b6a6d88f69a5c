/*
 * Describes switching the favorite mark on one pet the user holds. The overrides give the
 * procedure string and the reply class, and id with user_id pick the pet and its owner.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ユーザーの所持するユーザーペットのお気に入りを切り替え
    /// </summary>
    public class DorrotoGiftUserPawnToggleFavoriteRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so id and user_id stay null until a caller assigns them. No property
        /// carries an on or off value, only which pet to act on.
        /// </summary>
        public DorrotoGiftUserPawnToggleFavoriteRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userPawn.toggleFavorite";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserPawnToggleFavoriteResponse);
        }

        /// <value>
        /// ユーザー・ペットID
        /// </value>
        /// <remarks>
        /// ユーザーペットのアプリ上ユニークなID(必須)
        /// </remarks>
        public int? id { set; get; }

        /// <value>
        /// ユーザーID
        /// </value>
        /// <remarks>
        /// ユーザーのアプリ上ユニークなID(必須)
        /// </remarks>
        public int? user_id { set; get; }

    }
}
