/*
 * Describes the call that fetches the login bonuses the user can currently claim. The overrides
 * supply the procedure string and the reply class, and user_id is the only argument.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ログインボーナス受取可能分取得
    /// </summary>
    public class DorrotoGiftUserHistorySignInFindLoginBonusRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so user_id stays null until a caller assigns it.
        /// </summary>
        public DorrotoGiftUserHistorySignInFindLoginBonusRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userHistorySignIn.findLoginBonus";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserHistorySignInFindLoginBonusResponse);
        }

        //ユーザーID
        public int? user_id { set; get;}

    }
}
