/*
 * Continues a multiplayer battle on an existing encounter. NewRequest sends the encounter id from
 * arg[0], the BP to spend and the chosen team. The response delegate copies the encounter, pool
 * and battle log from the reply into DataManager. The dialog handler opens a modal for a missing
 * encounter, for too little BP, or for an encounter whose status is not "now", and it sets
 * IsShowDialog each time it does.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;

public class DorrotoGiftMultiplayBattleContinue_DataTransfer : ProceduresDataTransfer
{
    public override RequestParam NewRequest(params object[] arg)
    {
        var _encounter_id = (int)arg[0];
        return new DorrotoGiftMultiplayBattleContinueRequest()
        {
            user_id = DataManager.user_id,
            encounter_id = _encounter_id,
            battle_point = DataManager.bp + string.Empty,
            set_user_team_no = DataManager.SelectedBattleTeamNo,
        };
    }

    static DoneRequest _responseDelegate = delegate (Message m)
    {
        DataManager.MultiplayBattleContinueResponse = (m.Response as DorrotoGiftMultiplayBattleContinueResponse);
        // These reads go through the stored reply, so it must be this response type and carry a
        // result.
        DataManager.Encounter = DataManager.MultiplayBattleContinueResponse.result.encounter;
        DataManager.Encounter_Pool = DataManager.MultiplayBattleContinueResponse.result.pool;
        DataManager.BattleLog = DataManager.MultiplayBattleContinueResponse.result.battlelog;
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
                // The shortfall passed to the modal is bp minus TotalBPNow. With bp 10 and 4 BP
                // held, the modal is given 6.
                var _count = DataManager.UserLookupResponse.TotalBPNow;
                // It is declared as null first so both button lambdas can capture it. Because
                // useAutoClose is false, each button closes the modal itself through
                // CloseTransition.
                ModalCommon _modal = null;
                _modal = ModalCommon.ShowUnderBP(5, DataManager.bp - _count, new ModalCommonOptions()
                {
                    useAutoClose = false,
                    negativeButtonDelegate = () =>
                    {
                        if (_modal != null)
                            _modal.CloseTransition(() => { });
                    },
                    positiveButtonDelegate = () =>
                    {
                        if (_modal != null)
                            _modal.CloseTransition(() => { });
                    }
                });

                m.IsShowDialog = true;
            }

        }
        else
        {
            var _status = DataManager.Encounter.data.status.subduing;
            // A null status also differs from "now" and takes this branch.
            if ("now" != _status)
            {
                ModalCommon.ShowNoEncount();
                m.IsShowDialog = true;
                return;
            }
        }
        return;
    };

    public override ShowMessageHandler ShowMessageDialogDelegate()
    {
        return _showMessageDialogDelegate;
    }
}
