
/*
 * Runs one extension entry, chosen by an int, for the current user and stores the typed reply in
 * DataManager.UserExtensionRunResponse.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserExtensionRun_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // The first argument is held in a local named type__ but is sent in the request's id
        // field; it must be a boxed int.
        var type__ = (int)arg[0];
        var param = new DorrotoGiftUserExtensionRunRequest
        {
            user_id = DataManager.user_id,
            id = type__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.UserExtensionRunResponse = m.Response as DorrotoGiftUserExtensionRunResponse;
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
