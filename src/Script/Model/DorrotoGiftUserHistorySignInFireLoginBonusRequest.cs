/*
 * Describes the call made when the login bonus is pressed. The overrides supply the procedure
 * string and the reply class, and user_id is the only argument.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ログインボーナス押下
    /// </summary>
    public class DorrotoGiftUserHistorySignInFireLoginBonusRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so user_id stays null until a caller assigns it.
        /// </summary>
        public DorrotoGiftUserHistorySignInFireLoginBonusRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userHistorySignIn.fireLoginBonus";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserHistorySignInFireLoginBonusResponse);
        }

        //ユーザーID
        public int? user_id { set; get; }
    }
}
