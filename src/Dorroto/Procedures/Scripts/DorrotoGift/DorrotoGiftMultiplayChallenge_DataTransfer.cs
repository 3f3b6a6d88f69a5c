/*
 * Starts a multiplayer challenge in the current raid event, sending the BP to spend and the chosen
 * team. The response delegate copies the encounter, pool and battle log from the reply into
 * DataManager. The dialog handler reacts to a missing encounter and to a BP shortage.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;

public class DorrotoGiftMultiplayChallenge_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        return new DorrotoGiftMultiplayChallengeRequest()
        {
            user_id = DataManager.user_id,
            raid_event_id = DataManager.RaidEvent.id,
            battle_point = DataManager.bp + string.Empty,
            set_user_team_no = DataManager.SelectedBattleTeamNo,
        };
    }

    static DoneRequest _responseDelegate = delegate (Message m)
    {
        DataManager.MultiplayChallengeResponse = (m.Response as DorrotoGiftMultiplayChallengeResponse);
        
        DataManager.Encounter = DataManager.MultiplayChallengeResponse.result.encounter;
        DataManager.Encounter_Pool = DataManager.MultiplayChallengeResponse.result.pool;
        DataManager.BattleLog = DataManager.MultiplayChallengeResponse.result.battlelog;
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
            int errorCode = m.ErrorResponse.error.code.Value;
            if (errorCode == (int)global::ErrorCode.ERR_DORROTO_RAID_ENCOUNTER_IS_NOT_EXISTS)
            {
                ModalCommon.ShowNoEncount();
                m.IsShowDialog = true;
            }

            if (errorCode == (int)global::ErrorCode.ERR_DORROTO_BATTLE_POINT_IS_NOT_ENOUGH)
            {
                int _count = DataManager.UserLookupResponse.TotalBPNow;
                // The modal opens only when the user holds less BP than bp, and in that case
                // IsShowDialog stays unchanged. With bp 10 and 4 held, it shows a gap of 6 with
                // default options. With 12 held, no modal opens and IsShowDialog becomes true.
                if (_count < DataManager.bp)
                {
                    ModalCommon.ShowUnderBP(5, DataManager.bp - _count, new ModalCommonOptions());
                    return;
                }

                m.IsShowDialog = true;
            }
        }
        else
        {
        }
        return;
    };

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return _showMessageDialogDelegate;
    }
}
