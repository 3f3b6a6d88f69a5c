/*
 * Fills the mission list for one tab from DataManager.MissionActivityFindByUserResponse, skipping
 * missions of the other type and those already accepted. A cell tap is forwarded to the Mission
 * canvas with that row's mission id.
 */
using UnityEngine;
using SimpleJSON;

[RequireComponent(typeof(UnityEngine.UI.ScrollRect))]
public class MissionTableViewController : TableViewController<MissionItemData>
{
    #region Serialize
    [SerializeField]
    private Mission mission;
    #endregion SerializeField

    public void LoadData(Mission.MissionTabNum tab)
    {
        tableData.Clear();

        var missionList = DataManager.MissionActivityFindByUserResponse.MissionList;
        foreach (var set in missionList)
        {
            // Accepted missions are dropped, so the list holds only unfinished and claimable
            // entries.
            if (tab == Mission.MissionTabNum.DAILY && (set.mission.type != "daily" || (bool)set.is_accept == true))
                continue;
            else if (tab == Mission.MissionTabNum.NORMAL && (set.mission.type != "normal" || (bool)set.is_accept == true))
                continue;

            var missionData = new MissionItemData();
            missionData.missionId = (int)set.mission_id;
            missionData.description = set.mission.data.description;
            missionData.isComplete = (bool)set.is_complete;
            missionData.isAccept = (bool)set.is_accept;
            // When data is null, both values stay null and the cell blanks its progress texts.
            missionData.progressValue = set.data?.numerator;
            missionData.goalValue = set.data?.denominator;
            // Only the first gift_box entry is used, so each mission needs at least one.
            missionData.type = set.mission.data.gift_box[0].type;
            missionData.amount = (int)set.mission.data.gift_box[0].amount;
            missionData.itemId = set.mission.data.gift_box[0].item_id;

            tableData.Add(missionData);
        }
        UpdateContents();
    }

    protected override float CellHeightAtIndex(int index)
    {
        // Adds 8 to every base cell height as spacing between rows.
        return base.CellHeightAtIndex(index) + 8f;
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start ()
    {
        base.Start();
	}

    /// <summary>
    /// Without a linked Mission, the tap is only logged and no reward request is made.
    /// </summary>
    public void OnPressCell(MissionTableViewCell cell)
    {
        if (mission != null)
            mission.OnPressCell(tableData[cell.DataIndex].missionId);

        GFTLog.D("MissionId = " + tableData[cell.DataIndex].missionId);
    }
}
