/*
 * Carries the arguments of the findBPFriend procedure, which fetches friends holding battle points
 * in custody. It holds a single nullable user id and pairs the procedure name with its response
 * type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model{
/// <summary>
/// バトルポイント預かり中のフレンドを取得する。
/// </summary>
public class DorrotoGiftFriendFindBPFriendRequest : RequestParam {

    public DorrotoGiftFriendFindBPFriendRequest() {
    }

    public static readonly string PROCEDURE = "dorroto.gift.friend.findBPFriend";

    public override string GetProcedure() {
        return PROCEDURE;
    }

    public override Type GetResponseType() {
        return typeof(DorrotoGiftFriendFindBPFriendResponse);
    }

    /// <summary>
    /// ユーザーid
    /// </summary>
    public int? user_id { get; set; }
}
}
