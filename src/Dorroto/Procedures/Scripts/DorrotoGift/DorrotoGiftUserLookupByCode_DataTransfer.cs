/*
 * Finds a user by a code the caller passes and keeps the reply in
 * DataManager.UserLookupByCodeResponse. A code with no match opens the friend-search-not-found
 * modal.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;

public class DorrotoGiftUserLookupByCode_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        // arg[0] must be a string. A null reference casts to null and is sent as the code.
        string code = (string)arg[0];
        // The flags ask for an active user with on_cache false. They include data, sensitive data,
        // the team leader and signed-at, but leave out friends, friend count, pawns and the team.
        return new DorrotoGiftUserLookupByCodeRequest()
        {
            code = code,
            is_active = true,
            on_cache = false,
            with_data_sensitive = true,
            with_data = true,
            with_friend = false,
            with_friend_count = false,
            with_pawn = false,
            with_team = false,
            with_team_leader = true,
            with_signed_at = true,
        };
    }

    static DoneRequest _responseDelegate = delegate (Message m)
    {
        DataManager.UserLookupByCodeResponse = (m.Response as DorrotoGiftUserLookupByCodeResponse);
        return;
    };

    public override DoneRequest NewResponseDelegate()
    {
        return _responseDelegate;
    }

    static ShowMessageHandler _showMessageDialogDelegate = delegate (Message m, int id)
    {
        if (m.IsRPCError)
        {
            int _error_code = m.ErrorResponse.error.code.Value;
            // Only the not-found code gets a modal and sets IsShowDialog. Other errors leave it
            // unchanged.
            if (_error_code == (int)global::ErrorCode.ERR_DORROTO_USER_LOOKUP_CODE_NOT_FOUND)
            {
                ModalCommon.ShowSearchFriendNotFound();
                m.IsShowDialog = true;
            }
        }
        else
        {
            var _searchResult = DataManager.UserLookupByCodeResponse;
        }
        return;
    };

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return _showMessageDialogDelegate;
    }
}
