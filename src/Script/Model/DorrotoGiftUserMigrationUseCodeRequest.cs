/*
 * Describes entering a migration code for a known user. The overrides give the procedure string
 * and the reply class, and user_id, user_code and code carry the arguments.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 引き継ぎコード入力
    /// </summary>
    public class DorrotoGiftUserMigrationUseCodeRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so all three arguments stay null until a caller assigns them.
        /// </summary>
        public DorrotoGiftUserMigrationUseCodeRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userMigration.useCode";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserMigrationUseCodeResponse);
        }

        //ユーザーID
        public int? user_id { set; get; }

        //引き継ぎ元のユーザーコード
        public string user_code { set; get; }

        //引き継ぎコード
        public string code { set; get; }

    }
}
