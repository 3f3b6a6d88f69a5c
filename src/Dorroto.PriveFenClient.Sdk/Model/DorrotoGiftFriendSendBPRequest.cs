/*
 * Carries the arguments for sending battle points to one friend: the sender's user_id and the
 * recipient's send_user_id. Both are nullable with no defaults, and the class pairs the procedure
 * name with its response type.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model{
/// <summary>
/// フレンドにBPを送る
/// </summary>
public class DorrotoGiftFriendSendBPRequest : RequestParam {

    public DorrotoGiftFriendSendBPRequest() {
    }

    public static readonly string PROCEDURE = "dorroto.gift.friend.sendBP";

    public override string GetProcedure() {
        return PROCEDURE;
    }

    public override Type GetResponseType() {
        return typeof(DorrotoGiftFriendSendBPResponse);
    }

    /// <summary>
    /// ユーザーid
    /// </summary>
    public int? user_id { get; set; }

    /// <summary>
    /// バトルポイント送付するユーザーid
    /// </summary>
    public int? send_user_id { get; set; }
}
}
