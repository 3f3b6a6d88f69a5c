/*
 * Requests the friend-request list for the current user and keeps the reply in
 * DataManager.FriendRequestFindByRequestListResponse. NewRequest reads no arguments, and the done
 * and dialog delegates are static and shared by all instances.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;

public class DorrotoGiftFriendRequestFindByRequestList_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        return new DorrotoGiftFriendRequestFindByRequestListRequest()
        {
            user_id = DataManager.user_id,
        };
    }

    static DoneRequest _responseDelegate = delegate (Message m)
    {
        DataManager.FriendRequestFindByRequestListResponse = (m.Response as DorrotoGiftFriendRequestFindByRequestListResponse);
        return;
    };

    public override DoneRequest NewResponseDelegate()
    {
        return _responseDelegate;
    }

    /// <summary>
    /// On an RPC error only the error code is read. No modal is opened, and IsShowDialog is left as
    /// it was.
    /// </summary>
    static ShowMessageHandler _showMessageDialogDelegate = delegate (Message m, int id)
    {
        if (m.IsRPCError)
        {
            int errorCode = m.ErrorResponse.error.code.Value;
        }
        else
        {
        }
        return;
    };

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return _showMessageDialogDelegate;
    }
}
