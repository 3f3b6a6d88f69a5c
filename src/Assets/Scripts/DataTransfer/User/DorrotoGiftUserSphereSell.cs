/*
 * Sells the spheres whose ids are listed, for the current user, and stores the typed reply in
 * DataManager.UserSphereSellResponse.
 */
using System.Collections.Generic;

using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserSphereSell_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The cast accepts only a List<int>, so an int[] throws. The same list reference is put
        // into the request's id field, so changes the caller makes to the list before sending are
        // sent too.
        var sphere_ids__ = (List<int>)arg[0];
        var param = new DorrotoGiftUserSphereSellRequest
        {
            user_id = DataManager.user_id,
            id = sphere_ids__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.UserSphereSellResponse = m.Response as DorrotoGiftUserSphereSellResponse;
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
