/*
 * Sets the pawn line-up of one numbered team for the current user and stores the typed reply in
 * DataManager.UserTeamOrganizeResponse.
 */
using System.Collections.Generic;

using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserTeamOrganize_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The arguments come as (int team number, List<int> pawn ids). The list is placed in the
        // request by reference, so the caller should not change it until the request is built and
        // sent.
        var no__ = (int)arg[0];
        var user_pawn_id__ = (List<int>)arg[1];
        var param = new DorrotoGiftUserTeamOrganizeRequest
        {
            user_id = DataManager.user_id,
            no = no__,
            user_pawn_id = user_pawn_id__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.UserTeamOrganizeResponse = m.Response as DorrotoGiftUserTeamOrganizeResponse;
        };
    }

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return delegate(Dorroto.PriveFenClient.Sdk.Net.Message m, int id)
        {
            if (m.IsRPCError)
            {
                var error_code = (int)m.ErrorResponse.error.code;
            }
            else
            {
            }
        };
    }
}
