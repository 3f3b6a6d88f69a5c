/*
 * Saves several teams at once along with the default team number and stores the typed reply in
 * DataManager.UserTeamOrganizeMultipleResponse.
 */
using System.Collections.Generic;

using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

public class DorrotoGiftUserTeamOrganizeMultiple_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        var default_team_no__ = (int)arg[0];
        // The second argument must be exactly a List<UserTeamMultiple_Teams_DataJson>; it is not
        // copied.
        var teams__ = (List<UserTeamMultiple_Teams_DataJson>)arg[1];
        var param = new DorrotoGiftUserTeamOrganizeMultipleRequest
        {
            user_id = DataManager.user_id,
            default_team_no = default_team_no__,
            data = new UserTeamMultiple_DataJson
            {
                teams = teams__,
            },
        };
        return param;
    }

    public override Message.DoneRequest NewResponseDelegate()
    {
        return delegate(Message m)
        {
            DataManager.UserTeamOrganizeMultipleResponse = m.Response as DorrotoGiftUserTeamOrganizeMultipleResponse;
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
