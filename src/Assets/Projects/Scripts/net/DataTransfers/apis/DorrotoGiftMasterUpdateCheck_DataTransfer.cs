/*
 * Sends the current user_id as a master update check and stores the typed response in
 * DataManager.MasterUpdateCheckResponse. Its error handler ignores messages that are not RPC
 * errors.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using UnityEngine;

public class DorrotoGiftMasterUpdateCheck_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        return new DorrotoGiftMasterUpdateCheckRequest()
        {
            user_id = DataManager.user_id,
        };
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return m =>
        {
            // The as cast gives null if the response is another type, and that null is stored as
            // is.
            var result = m.Response as DorrotoGiftMasterUpdateCheckResponse;
            DataManager.MasterUpdateCheckResponse = result;
            return;
        };
    }

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return (m,id) =>
        {
            if (m.IsRPCError == false)
                return;

            switch ((ErrorEnum)m.ErrorResponse.error.code)
            {
            }
        };
    }
}
