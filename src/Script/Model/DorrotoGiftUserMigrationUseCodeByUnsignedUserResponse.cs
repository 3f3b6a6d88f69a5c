using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 引き継ぎコード入力（ユーザー登録なし）
    /// </summary>
    public class DorrotoGiftUserMigrationUseCodeByUnsignedUserResponse : ResponseBody
    {
        /// <summary>
        /// Fields are filled only from what the reply contains, and none is checked here.
        /// </summary>
        [JsonName("result")]
        public DorrotoGiftUserMigrationUseCodeByUnsignedUserResultData result;
    }

    /// <summary>
    /// Per its documentation, the user_id, user_code, secret and token fields are present only when
    /// the account was migrated again. user_id is nullable and the strings may be null otherwise,
    /// so check each before switching to them.
    /// </summary>
    public class DorrotoGiftUserMigrationUseCodeByUnsignedUserResultData
    {
        /// <value>
        /// さらに引き継いだ場合にある、新しいユーザーID
        /// </value>
        /// <remarks>
        /// さらに引き継いだ場合にある、新しいユーザーID
        /// </remarks>
        public int? user_id { set; get; }

        /// <value>
        /// さらに引き継いだ場合にある、新しいユーザーコード
        /// </value>
        /// <remarks>
        /// さらに引き継いだ場合にある、新しいユーザーコード
        /// </remarks>
        public string user_code { set; get; }

        /// <value>
        /// さらに引き継いだ場合にある、新しいユーザーのREST API認可キー用シークレットキー
        /// </value>
        /// <remarks>
        /// さらに引き継いだ場合にある、新しいユーザーのREST API認可キー用シークレットキー
        /// </remarks>
        public string secret { set; get; }

        /// <value>
        /// さらに引き継いだ場合にある、新しいユーザーのトークン
        /// </value>
        /// <remarks>
        /// さらに引き継いだ場合にある、新しいユーザーのトークン
        /// </remarks>
        public string token { set; get; }

        /// <value>
        /// ユーザー名
        /// </value>
        /// <remarks>
        /// ユーザー名
        /// </remarks>
        public string user_name { set; get; }

        /// <value>
        /// コメント
        /// </value>
        /// <remarks>
        /// コメント
        /// </remarks>
        public string comment { set; get; }
    }
}
