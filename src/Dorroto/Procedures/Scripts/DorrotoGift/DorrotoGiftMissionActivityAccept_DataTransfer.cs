/*
 * Accepts activity missions for the current user and keeps the reply in
 * DataManager.MissionActivityAcceptResponse. The dialog handler reads error codes but opens no
 * modal.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;

public class DorrotoGiftMissionActivityAccept_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The caller passes a List<int> of mission ids as arg[0]. The same list reference goes
        // into the request, so changing the list afterwards changes what the request holds. A null
        // argument casts to null without error.
        var _mission_id = (List<int>)arg[0];
        return new DorrotoGiftMissionActivityAcceptRequest()
        {
            user_id = DataManager.user_id,
            mission_id = _mission_id,
        };
    }

    static DoneRequest _responseDelegate = delegate (Message m)
    {
        DataManager.MissionActivityAcceptResponse = (m.Response as DorrotoGiftMissionActivityAcceptResponse);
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
