/*
 * Describes the login bonus information call. The overrides supply the procedure string and the
 * reply class, and user_id is the only argument.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ログインボーナス情報取得
    /// </summary>
    public class DorrotoGiftUserHistorySignInFindBonusRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so user_id stays null until a caller assigns it.
        /// </summary>
        public DorrotoGiftUserHistorySignInFindBonusRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userHistorySignIn.findBonus";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //ユーザーID
        public int? user_id { set; get;}

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserHistorySignInFindBonusResponse);
        }

    }
}
