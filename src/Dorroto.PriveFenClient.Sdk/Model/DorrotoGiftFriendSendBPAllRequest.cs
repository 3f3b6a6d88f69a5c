/*
 * Carries the arguments for sending battle points to every friend at once. It holds only the
 * sender's nullable user id and no recipient field, and pairs the procedure name with its response
 * type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model{
/// <summary>
/// フレンドにBPを全員に送る
/// </summary>
public class DorrotoGiftFriendSendBPAllRequest : RequestParam {

    public DorrotoGiftFriendSendBPAllRequest() {
    }

    public static readonly string PROCEDURE = "dorroto.gift.friend.sendBPAll";

    public override string GetProcedure() {
        return PROCEDURE;
    }

    public override Type GetResponseType() {
        return typeof(DorrotoGiftFriendSendBPAllResponse);
    }

    /// <summary>
    /// ユーザーid
    /// </summary>
    public int? user_id { get; set; }
}
}
