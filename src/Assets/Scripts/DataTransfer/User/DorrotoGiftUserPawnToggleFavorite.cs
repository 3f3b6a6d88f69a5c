
/*
 * Toggles the favorite mark of one user pawn and stores the typed reply in
 * DataManager.UserPawnToggleFavoriteResponse.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserPawnToggleFavorite_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The pawn id travels in the request's id field and must arrive as a boxed int.
        var user_pawn_id__ = (int)arg[0];
        var param = new DorrotoGiftUserPawnToggleFavoriteRequest
        {
            id = user_pawn_id__,
            user_id = DataManager.user_id,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            // The as cast gives null when the response has another type, and that null still
            // replaces the stored value.
            DataManager.UserPawnToggleFavoriteResponse = m.Response as DorrotoGiftUserPawnToggleFavoriteResponse;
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
