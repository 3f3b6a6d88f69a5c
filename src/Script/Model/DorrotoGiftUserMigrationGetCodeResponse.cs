/*
 * Reply class for fetching a migration code. The JSON "result" object becomes a holder whose
 * single string property, code, carries the returned code.
 */
using JsonFx.Json;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 引き継ぎコード取得
    /// </summary>
    public class DorrotoGiftUserMigrationGetCodeResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftUserMigrationGetCodeResultData result;
    }

    public class DorrotoGiftUserMigrationGetCodeResultData
    {
        /// <value>
        /// コード
        /// </value>
        /// <remarks>
        /// コード
        /// </remarks>
        public string code { set; get; }
    }
}
