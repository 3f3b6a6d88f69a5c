
/*
 * Sends a BP recovery request for DataManager.user_id and stores the typed reply in
 * DataManager.UserDataRecoverBpResponse.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserDataRecoverBp_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // Any arguments passed in are ignored; the request carries only the user id read at call
        // time.
        var param = new DorrotoGiftUserDataRecoverBpRequest
        {
            user_id = DataManager.user_id,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.UserDataRecoverBpResponse = m.Response as DorrotoGiftUserDataRecoverBpResponse;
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
