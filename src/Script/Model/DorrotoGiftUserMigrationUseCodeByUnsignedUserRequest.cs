/*
 * Describes entering a migration code without a registered user. The overrides give the procedure
 * string and the reply class. The properties carry the source user code, the migration code and
 * details of this device, such as its token, unique id, name and OS, plus a notification choice.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 引き継ぎコード入力（ユーザー登録なし）
    /// </summary>
    public class DorrotoGiftUserMigrationUseCodeByUnsignedUserRequest : RequestParam
    {
        /// <summary>
        /// Sets no defaults, so every argument, including allow_notification, stays null until a
        /// caller assigns it.
        /// </summary>
        public DorrotoGiftUserMigrationUseCodeByUnsignedUserRequest()
        {
        }

        //手続き名
        public static readonly string PROCEDURE = "dorroto.gift.userMigration.useCodeByUnsignedUser";

        // 手続き名を取得 
        public override string GetProcedure()
        {
            return PROCEDURE;
        }

        //登録レスポンスObjを返します。
        public override Type GetResponseType()
        {
            return typeof(DorrotoGiftUserMigrationUseCodeByUnsignedUserResponse);
        }

        //引き継ぎ元のユーザーコード
        public string user_code { set; get; }

        //引き継ぎコード
        public string code { set; get; }

        //Unity：deviceToken / Android：registration_id / iOS：deviceToken
        public string device_token { set; get; }

        //デバイスを識別するユニークIDを設定
        public string udid { set; get; }

        //デバイス名称
        public string device_name { set; get; }

        //OS種別
        public string os_type { set; get; }

        //OSバージョン
        public string os_version { set; get; }

        //通知を許可するかどうか(true:許可する / false:許可しない）
        public bool? allow_notification { set; get; }
    }
}
