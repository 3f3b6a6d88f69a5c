/*
 * Carries the arguments of the friend-removal procedure: two nullable user ids, the acting user
 * and the one removed, plus the procedure name and the response type this request is paired with.
 */
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

namespace Dorroto.PriveFenClient.Sdk.Model{
/// <summary>
/// フレンド解除
/// </summary>
public class DorrotoGiftFriendDestroyRequest : RequestParam {

    /// <summary>
    /// Sets no defaults, so both ids start out null until the caller assigns them.
    /// </summary>
    public DorrotoGiftFriendDestroyRequest() {
    }

    public static readonly string PROCEDURE = "dorroto.gift.friend.destroy";

    public override string GetProcedure() {
        return PROCEDURE;
    }

    public override Type GetResponseType() {
        return typeof(DorrotoGiftFriendDestroyResponse);
    }

    /// <summary>
    /// ユーザーid
    /// </summary>
    public int? user_id { get; set; }

    /// <summary>
    /// フレンド解除するユーザーid
    /// </summary>
    public int? user_id_to { get; set; }
}
}
