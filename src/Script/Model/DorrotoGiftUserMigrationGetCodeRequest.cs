/*
 * Describes the call that fetches a migration code. The overrides supply the procedure string and
 * the reply class, and user_id is the only argument.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 引き継ぎコード取得
    /// </summary>
    public class DorrotoGiftUserMigrationGetCodeRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so user_id stays null until a caller assigns it.
        /// </summary>
        public DorrotoGiftUserMigrationGetCodeRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userMigration.getCode";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserMigrationGetCodeResponse);
        }

        //ユーザーID
        public int? user_id { set; get; }

    }
}
