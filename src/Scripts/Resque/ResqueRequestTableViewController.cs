/*
 * Fills the rescue request table from DataManager's battle request list when it starts, and
 * handles taps on rows. Tapping a row records that request's encounter id in DataManager and opens
 * the BP confirm modal. The modal's three BP buttons call back through the callback registered
 * with SetButtonCallBack, passing 0, 1 or 2.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ResqueRequestTableViewController : TableViewController<ResqueRequestItemData>
{
    private Action<int> bpButtonCallback;

    public int SelectedDataIndex {get;set;}

	private void LoadData()
	{
		tableData.Clear();
        // Reset to -1 on every reload.
        SelectedDataIndex = -1;
        
        foreach (var data in DataManager.MultiplayBattleRequestResponse.BattleRequestList)
        {
            // Rows keep the response order; numeric fields are cast to int and is_battle to bool.
            tableData.Add(new ResqueRequestItemData {
                pawn = new CharaInfo(data.pawn.pawn_id),
                playerName = data.user_data.name,
                bossName = data.pawn.name,
                bossLevel = (int)data.pawn.level,
                bossRemainVital = (int)data.status.remaining_vitality,
                bossMaxVital = (int)data.pawn.vitality,
                participant = (int)data.status.rescue_count,
                battleRemainTime = (int)data.escape_at,
                battleNow = (bool)data.status.is_battle,
                encounter_id = (int)data.encounter_id
            });
        }
		UpdateContents();
	}

    protected override float CellHeightAtIndex(int index)
    {
        // Each row is 8 units taller than the base height.
        return base.CellHeightAtIndex(index) + 8f;
    }

    protected override void Awake()
    {
        base.Awake();
    }
    
    protected override void Start()
    {
        base.Start();
        // Rows are loaded once, after the base setup.
        LoadData();
    }


    public void SetButtonCallBack(Action<int> callback){
        bpButtonCallback = callback;
    }

    public void OnPressCell(ResqueRequestTableViewCell cell){
        var resqueRequestItemData = tableData[cell.DataIndex];
        // Set before the modal opens, so the encounter is already recorded when a BP button fires.
        DataManager.Target_Encounter_id = resqueRequestItemData.encounter_id;
        var result = DataManager.MultiplayLookupResponse.result;
        // Each button checks the callback at press time, so a callback set after the modal opened
        // is still used.
        ModalBattleBPConfirm.Show (new ModalBattleBPConfirmOptions {
            enemy_level = resqueRequestItemData.bossLevel,
            bp2BounsText = result.raid_event.data.bonus.bp.two.message,
            bp3BounsText = result.raid_event.data.bonus.bp.three.message,
            bp1ButtonDelegate = () => { if(bpButtonCallback != null){ bpButtonCallback (0); } },
            bp2ButtonDelegate = () => { if(bpButtonCallback != null){ bpButtonCallback (1); } },
            bp3ButtonDelegate = () => { if(bpButtonCallback != null){ bpButtonCallback (2); } },
            positiveButtonDelegate = () => {}
        });
    }
}
