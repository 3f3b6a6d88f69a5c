/*
 * Builds a findByUser request for a user's friend list. The constructor gives every option except
 * user_id a default. The flags choose which extra data the response should carry, and two strings
 * set the sort key and direction.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model{
/// <summary>
/// ユーザー指定でのフレンド情報一覧を取得
/// </summary>
public class DorrotoGiftFriendFindByUserRequest : RequestParam {

    /// <summary>
    /// Each option is nullable, so these assignments give a new request concrete values instead of
    /// null; only user_id stays null and is left for the caller to set.
    /// </summary>
    public DorrotoGiftFriendFindByUserRequest() {
        //デフォルト値の設定
        this.with_user_data = false;
        this.only_user_data = false;
        this.with_signed_at = false;
        // Team leader pet and friend data are on by default, while user data, sign-in time and
        // friend count are off.
        this.with_team_leader = true;
        this.with_friend = true;
        this.with_friend_count = false;
        // Sorting defaults to the created_at key in the descending direction, one of the two
        // directions the property documents.
        this.orderBy__name = "created_at";
        this.orderBy__type = "descending";
    }

    public static readonly string PROCEDURE = "dorroto.gift.friend.findByUser";

    public override string GetProcedure() {
        return PROCEDURE;
    }

    public override Type GetResponseType() {
        return typeof(DorrotoGiftFriendFindByUserResponse);
    }

    /// <summary>
    /// ユーザーid
    /// </summary>
    public int? user_id { get; set; }

    /// <summary>
    /// ユーザー情報取得するか
    /// </summary>
    public bool? with_user_data { get; set; }

    /// <summary>
    /// ユーザー情報のみ取得
    /// </summary>
    public bool? only_user_data { get; set; }

    /// <summary>
    /// サインイン時間
    /// </summary>
    public bool? with_signed_at { get; set; }

    /// <summary>
    /// リーダーユーザーペットを取得するか
    /// </summary>
    public bool? with_team_leader { get; set; }

    /// <summary>
    /// フレンド情報を対象ユーザのフレンドも取得するか
    /// </summary>
    public bool? with_friend { get; set; }

    /// <summary>
    /// フレンド数を取得するか
    /// </summary>
    public bool? with_friend_count { get; set; }

    /// <summary>
    /// ソートのキー
    /// </summary>
    public string orderBy__name { get; set; }

    /// <summary>
    /// ソートの方向 ("descending":降順, "ascending":昇順)
    /// </summary>
    public string orderBy__type { get; set; }
}
}
