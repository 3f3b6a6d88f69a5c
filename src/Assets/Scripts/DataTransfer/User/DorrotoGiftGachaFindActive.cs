
/*
 * Asks the server for the active gacha and stores its reply in
 * DataManager.GachaFindActiveResponse. NewRequest builds the request from a type string, a
 * tutorial flag and DataManager.user_id, and always asks the server to leave out contents.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftGachaFindActive_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // Arguments must arrive in the order (string, bool); a boxed value of any other type makes
        // the cast throw InvalidCastException.
        var type__ = (string)arg[0];
        var without_tutorial__ = (bool)arg[1];
        var param = new DorrotoGiftGachaFindActiveRequest
        {
            user_id = DataManager.user_id,
            type = type__,
            without_contents = true,
            without_tutorial = without_tutorial__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.GachaFindActiveResponse = m.Response as DorrotoGiftGachaFindActiveResponse;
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
