
/*
 * Requests the quest limited shop for a display type string under DataManager.user_id and stores
 * the typed reply in DataManager.ProductQuestLimitedShopResponse.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftProductQuestLimitedShop_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // arg[0] must be a string or null; the cast throws for any other type, and a missing
        // argument throws IndexOutOfRangeException.
        var display_type__ = (string)arg[0];
        var param = new DorrotoGiftProductQuestLimitedShopRequest
        {
            user_id = DataManager.user_id,
            display_type = display_type__,
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.ProductQuestLimitedShopResponse = m.Response as DorrotoGiftProductQuestLimitedShopResponse;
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
