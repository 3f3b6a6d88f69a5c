
/*
 * Sends a single gacha play for a given gacha id under DataManager.user_id and stores the typed
 * reply in DataManager.GachaPlay1Response.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftGachaPlay1_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // arg[0] must be a boxed int; unboxing a boxed long or short here throws
        // InvalidCastException.
        var id__ = (int)arg[0];
        var param = new DorrotoGiftGachaPlay1Request
        {
            id = id__,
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
            DataManager.GachaPlay1Response = m.Response as DorrotoGiftGachaPlay1Response;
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
