
/*
 * Sets the two sphere slots of one user pawn and stores the typed reply in
 * DataManager.UserPawnEditSphereResponse. The pawn id is sent in the request's id field, next to
 * the user id.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserPawnEditSphere_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The order is pawn id, sphere 1, sphere 2. All three are ints, so a mixed-up order still
        // casts and silently sends the wrong slots.
        var user_pawn_id__ = (int)arg[0];
        var sphere1_id__ = (int)arg[1];
        var sphere2_id__ = (int)arg[2];
        var param = new DorrotoGiftUserPawnEditSphereRequest
        {
            id = user_pawn_id__,
            user_id = DataManager.user_id,
            sphere1_id = sphere1_id__,
            sphere2_id = sphere2_id__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.UserPawnEditSphereResponse = m.Response as DorrotoGiftUserPawnEditSphereResponse;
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
