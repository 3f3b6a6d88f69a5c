/*
 * Sends BP from the current user to one other user, whose id the caller passes, and keeps the
 * reply in DataManager.FriendSendBPResponse. Here user_id holds the receiver and send_user_id the
 * sender, the reverse of the other friend calls, which put the current user in user_id.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;

public class DorrotoGiftFriendSendBP_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // arg[0] must be a boxed int. A missing argument throws IndexOutOfRangeException, and any
        // other type throws InvalidCastException.
        var _user_id = (int)arg[0];

        return new DorrotoGiftFriendSendBPRequest()
        {
            user_id = _user_id,//接收者id
            send_user_id = DataManager.user_id,//發送者id
        };
    }

    static DoneRequest _responseDelegate = delegate (Message m)
    {
        DataManager.FriendSendBPResponse = (m.Response as DorrotoGiftFriendSendBPResponse);
        return;
    };

    public override DoneRequest NewResponseDelegate()
    {
        return _responseDelegate;
    }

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
