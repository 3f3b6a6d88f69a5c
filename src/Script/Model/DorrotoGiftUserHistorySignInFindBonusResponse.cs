using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// ログインボーナス情報取得結果
    /// </summary>
    public class DorrotoGiftUserHistorySignInFindBonusResponse : ResponseBody
    {
        /// <summary>
        /// result holds two independent parts: total for cumulative login bonuses and every for
        /// repeating ones.
        /// </summary>
        [JsonName("result")]
        public DorrotoGiftUserHistorySignInFindBonusResultData result;
    }

    /// <summary>
    /// Both parts are plain references and are null when the reply omits them, as are the nullable
    /// counters inside. Check each before use. The list items are raw string-keyed dictionaries, so
    /// their keys and value types are not checked at this level. Only the total part carries
    /// next_days, and the repeating part has no equivalent field.
    /// </summary>
    public class DorrotoGiftUserHistorySignInFindBonusResultData
    {
        /// <value>
        /// トータルログインボーナス情報
        /// </value>
        /// <remarks>
        /// トータルログインボーナス情報
        /// </remarks> 
        public Total_Login_Reward_Info total { get; set; }

        /// <value>
        /// リピートログインボーナス情報
        /// </value>
        /// <remarks>
        /// リピートログインボーナス情報
        /// </remarks>
        public Every_Login_Reward_Info every { get; set; }
    }

    /// <summary>
    /// トータルログインボーナス情報
    /// </summary>
    public class Total_Login_Reward_Info
    {
        /// <value>
        /// ログインボーナス情報リスト 
        /// </value>
        /// <remarks>
        /// ログインボーナス情報リスト
        /// </remarks>
        public List<Dictionary<string, object>> list { get; set; }

        /// <value>
        /// ログイン日数
        /// </value>
        /// <remarks>
        /// ログイン日数
        /// </remarks>
        public int? days { get; set; }

        /// <value>
        /// 最終付与情報
        /// </value>
        /// <remarks>
        /// 最終付与情報
        /// </remarks>
        public Game_Present_TableJson last { get; set; }

        /// <value>
        /// 次回付与日数 
        /// </value>
        /// <remarks>
        /// 次回付与日数
        /// </remarks>
        public int? next { get; set; }

        /// <value>
        /// 受取可能な次回付与日数 
        /// </value>
        /// <remarks>
        /// 受取可能な次回付与日数
        /// </remarks>
        public int? next_days { get; set; }
    }

    /// <summary>
    /// リピートログインボーナス情報 
    /// </summary>
    public class Every_Login_Reward_Info
    {
        /// <value>
        /// ログインボーナス情報リスト 
        /// </value>
        /// <remarks>
        /// ログインボーナス情報リスト
        /// </remarks>
        public List<Dictionary<string, object>> list { get; set; }

        /// <value>
        /// ログイン日数
        /// </value>
        /// <remarks>
        /// ログイン日数
        /// </remarks>
        public int? days { get; set; }

        /// <value>
        /// 最終付与情報
        /// </value>
        /// <remarks>
        /// 最終付与情報
        /// </remarks>
        public Game_Present_TableJson last { get; set; }

        /// <value>
        /// 次回付与日数 
        /// </value>
        /// <remarks>
        /// 次回付与日数
        /// </remarks>
        public int? next { get; set; }
    }
}
