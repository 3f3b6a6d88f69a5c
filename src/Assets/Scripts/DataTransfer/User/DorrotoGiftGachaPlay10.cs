
/*
 * Sends a ten-play gacha request for a given gacha id under DataManager.user_id and stores the
 * typed reply in DataManager.GachaPlay10Response.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftGachaPlay10_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // arg[0] must be a boxed int; unboxing a boxed long or short here throws
        // InvalidCastException.
        var id__ = (int)arg[0];
        var param = new DorrotoGiftGachaPlay10Request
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
            // overwrites the earlier reply.
            DataManager.GachaPlay10Response = m.Response as DorrotoGiftGachaPlay10Response;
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
