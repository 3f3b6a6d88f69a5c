/*
 * Drives the mission screen, where two toggles switch between the daily and normal mission tabs.
 * Each tab switch rebuilds the list, the all-achieved marker, the receive-all button state and
 * both unreceived badges from DataManager.MissionActivityFindByUserResponse. A reward claim comes
 * either from a cell tap forwarded by MissionTableViewController or from the receive-all button,
 * and both go through AcceptMissionReward. On success the steps run as a chain:
 * CompleteAcceptReward shows the granted rewards, closing that modal runs PresentAcceptReward for
 * rewards sent to the present box, and closing that modal re-runs SetUpTab. The starting tab lives
 * in a static field shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;

public class Mission : CanvasBase
{
    #region Serialize
    [SerializeField]
    private GameObject missionAllAchievedObject;
    [SerializeField]
    private GameObject trackRecordAllAchievedObject;
    // 全て受け取るボタン
    [SerializeField]
    private Button allRecieveButton;
    // デイリーミッションの未受け取りバッジ
    [SerializeField]
    private GameObject dailyMissionBadge;
    // 通常ミッションの未受け取りバッジ
    [SerializeField]
    private GameObject normalMissionBadge;
    #endregion SerializeField
    
    /// <summary>
    /// Maps each tab to the mission.type string used to filter missionList; these must match the
    /// literals MissionTableViewController.LoadData compares against.
    /// </summary>
    private Dictionary<MissionTabNum, string> missionTypeNameDictonary = new Dictionary<MissionTabNum, string>()
    {
        { MissionTabNum.DAILY, "daily" },
        { MissionTabNum.NORMAL, "normal" },
    };
    /// <summary>
    /// Keys are the toggle GameObject names; OnTappedToggle looks up by toggle.name, so a toggle
    /// with any other name makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<string, MissionTabNum> missionToggleDictonary = new Dictionary<string, MissionTabNum>()
    {
        { "ToggleLeft", MissionTabNum.DAILY },
        { "ToggleRight", MissionTabNum.NORMAL },
    };
    /// <summary>
    /// Filled by InitTab in enum order, so an index equals (int)MissionTabNum, which is how Init
    /// reads it.
    /// </summary>
    private List<GameObject> missionToggleArray = new List<GameObject>();
    /// <summary>
    /// Updated in OnTappedToggle only after SetUpTab has run for the new tab.
    /// </summary>
    private MissionTabNum currentNum = MissionTabNum.DAILY;
    /// <summary>
    /// Snapshot taken in SetUpTab; OnPressAllReceiveButton and SetupMissionBadge filter this copy,
    /// not the live response.
    /// </summary>
    private List<Mission_Activity_TableJson> missionList = new List<Mission_Activity_TableJson>();
    private MissionTableViewController tableView;

    /// <summary>
    /// The numeric values double as indices into missionToggleArray, so DAILY must stay 0 and the
    /// order must match InitTab's loop.
    /// </summary>
    public enum MissionTabNum
    {
        DAILY = 0,
        NORMAL
    }

    // 初期表示タブ
    static private MissionTabNum initTabNum = MissionTabNum.DAILY;

    /// <summary>
    /// InitTab must run before Init, which indexes missionToggleArray; the list starts
    /// scroll-locked until ScrollUnlock is called.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        InitTab();

        tableView = GameObjectHelper.FindDeep(transform, "TableView").gameObject.GetComponent<MissionTableViewController>();
        tableView.LockScroll();
    }

    /// <summary>
    /// If currentNum differs from the initial tab, setting isOn fires onValueChanged and
    /// OnTappedToggle loads the tab; if they are equal, OnTappedToggle returns early (or no event
    /// fires since InitTab already set isOn), so SetUpTab is called directly. With both DAILY, only
    /// the call below loads the list.
    /// </summary>
    public override void Init()
    {
        var item = missionToggleArray [(int)InitToggleNum ()].GetComponent<Toggle> ();
        item.isOn = InitToggle (InitToggleNum ());

        if (currentNum == InitToggleNum ()) {
            SetUpTab (currentNum);
        }
    }

    private void InitTab()
    {
        // Enum.GetValues returns values in ascending order, so DAILY is added first and index 0 is
        // the left toggle.
        foreach (MissionTabNum num in Enum.GetValues(typeof(MissionTabNum)))
        {
            // Reverse lookup with First: every enum value needs an entry in missionToggleDictonary
            // or First throws.
            var key = missionToggleDictonary.First(c => c.Value == num).Key;
            var obj = GameObjectHelper.FindDeep(transform, key);
            missionToggleArray.Add(obj);
            var toggle = obj.GetComponent<Toggle>();
            // isOn is set before the listener is attached, so setup does not trigger
            // OnTappedToggle.
            toggle.isOn = InitToggle(num);

            toggle.onValueChanged.AddListener((bool isOn) =>
            {
                OnTappedToggle(toggle.name, isOn);
            });
        }
    }

    private MissionTabNum InitToggleNum()
    {
        return Mission.initTabNum;
    }

    private bool InitToggle(MissionTabNum num)
    {
        return (num == InitToggleNum());
    }

    /// <summary>
    /// Ignores the off event of the toggle being left and a re-select of the current tab; only a
    /// newly selected tab plays the tap sound and reloads.
    /// </summary>
    public void OnTappedToggle(string name, bool isOn)
    {
        if (isOn && !missionToggleDictonary[name].Equals(currentNum))
        {
            SoundManager.PlaySE(SeNum.UI_TAP);

            SetUpTab(missionToggleDictonary[name]);
            currentNum = missionToggleDictonary[name];
        }
    }

    protected override void Start ()
    {
        base.Start();
    }

    protected override void Update ()
    {
        base.Update();
    }

    public override void ScrollLock()
    {
        if (tableView != null)
            tableView.LockScroll();
    }

    public override void ScrollUnlock()
    {
        if (tableView != null)
            tableView.UnlockScroll();
    }

	#region Mission List
	/// <summary>
	/// Collects ids of the current tab's missions that are active, complete and not yet accepted;
	/// if none match, the empty list makes AcceptMissionReward return without a request.
	/// </summary>
	public void OnPressAllReceiveButton()
	{
        List<int> list = new List<int>();
        if (currentNum == MissionTabNum.DAILY)
        {
            list = missionList.Where(c => 
                c.mission.type == missionTypeNameDictonary[MissionTabNum.DAILY] && 
                (bool)c.is_active && 
                (bool)c.is_complete && 
                (bool)c.is_accept == false).Select(c => (int)c.mission_id).ToList();
        } 
        else if (currentNum == MissionTabNum.NORMAL)
        {
            list = missionList.Where(c => 
                c.mission.type == missionTypeNameDictonary[MissionTabNum.NORMAL] && 
                (bool)c.is_active && 
                (bool)c.is_complete && 
                (bool)c.is_accept == false).Select(c => (int)c.mission_id).ToList();
        }
        AcceptMissionReward(list);
	}

    public void OnPressCell(int id)
    {
        var list = new List<int>();
        list.Add(id);
        AcceptMissionReward(list);
    }

    /// <summary>
    /// Empty input returns early; otherwise the ids go to AcceptMissionRewardProcedures and, on
    /// error, nothing is updated and the tab is not reloaded.
    /// </summary>
    private void AcceptMissionReward(List<int> list)
    {
        if (list.Count <= 0)
            return;

        new AcceptMissionRewardProcedures(this)
            .AddAcceptIdList(list)
            .Start((List<Dorroto.PriveFenClient.Sdk.Net.Message> messageList, bool IsError) => {

                if (IsError)
                    return;

                if (navigationScript != null)
                    navigationScript.UpdatePlayerStatus();

                // Starts the display chain that ends in SetUpTab, which re-reads the mission list.
                CompleteAcceptReward();
            });
    }

    /// <summary>
    /// Builds a display-name to count map of directly granted rewards: gold and crystal use their
    /// sums, while each coupon, sphere and pawn entry adds 1 to its name, so repeats merge.
    /// Example: SphereList holding two entries with the same id gives one line "name:2".
    /// </summary>
    private void CompleteAcceptReward()
    {
        var rewardDictonary = new Dictionary<string, int>();
        if (DataManager.MissionActivityAcceptResponse.SumGold > 0)
            rewardDictonary.Add(Constants.PresentTitleResDictonary[Constants.PresentTypeNum.GOLD], DataManager.MissionActivityAcceptResponse.SumGold);

        if (DataManager.MissionActivityAcceptResponse.SumCrystal > 0)
            rewardDictonary.Add(Constants.PresentTitleResDictonary[Constants.PresentTypeNum.CRYSTAL], DataManager.MissionActivityAcceptResponse.SumCrystal);

        if (DataManager.MissionActivityAcceptResponse.CouponCount > 0)
        {
            foreach(var coupon in DataManager.MissionActivityAcceptResponse.CouponList)
            {
                int rewardValue = 1;
                // A coupon with a null name is counted under the generic coupon title.
                var key = coupon.coupon_name ?? Constants.PresentTitleResDictonary[Constants.PresentTypeNum.COUPON];
                if (rewardDictonary.ContainsKey(key))
                {
                    rewardValue += rewardDictonary[key];
                    rewardDictonary[key] = rewardValue;
                }
                else
                {
                    rewardDictonary.Add(key, 1);
                }
            }
        }

        if (DataManager.MissionActivityAcceptResponse.SphereCount > 0)
        {
            foreach (var sphere in DataManager.MissionActivityAcceptResponse.SphereList)
            {
                int rewardValue = 1;
                var key = new SphereInfo(sphere.id).SphereName;
                if (rewardDictonary.ContainsKey(key))
                {
                    rewardValue += rewardDictonary[key];
                    rewardDictonary[key] = rewardValue;
                }
                else
                {
                    rewardDictonary.Add(key, 1);
                }
            }
        }

        if (DataManager.MissionActivityAcceptResponse.PawnCount > 0)
        {
            foreach (var pown in DataManager.MissionActivityAcceptResponse.PawnList)
            {
                int rewardValue = 1;
                var key = new CharaInfo(pown.id).CharaName;
                if (rewardDictonary.ContainsKey(key))
                {
                    rewardValue += rewardDictonary[key];
                    rewardDictonary[key] = rewardValue;
                }
                else
                {
                    rewardDictonary.Add(key, 1);
                }
            }
        }

        // Lines are joined with "\n" between entries but not after the last. Example: gold 100 and
        // crystal 5 give "Gold:100\nCrystal:5", each part wrapped in its colour.
        string rewardString = string.Empty;
        if (rewardDictonary.Count > 0)
        {
            int i = 0;
            foreach (var reward in rewardDictonary)
            {
                rewardString += TextUtil.TextYellow(reward.Key) + TextUtil.TextWhite(":" + reward.Value);
                if (i < rewardDictonary.Count - 1)
                {
                    rewardString += "\n";
                }
                i++;
            }

            // Closing the modal refreshes player status and moves on to the present-box step; with
            // nothing granted that step runs at once.
            ModalCommon.ShowCompleteReceive(titleText: "報酬", highlightText: rewardString, options: new ModalCommonOptions()
            {
                closeButtonDelegate = () =>
                {
                    if (navigationScript != null)
                        navigationScript.UpdatePlayerStatus();
                    PresentAcceptReward();
                }
            });
        }
        else
        {
            PresentAcceptReward();
        }
    }

    /// <summary>
    /// Same aggregation for rewards that went to the present box, shown with a note that they were
    /// sent there. PresentSphereList and PresentPawnList entries are passed straight to
    /// SphereInfo/CharaInfo, unlike the .id used for the direct lists.
    /// </summary>
    private void PresentAcceptReward()
    {
        string rewardString = string.Empty;
        var rewardDictonary = new Dictionary<string, int>();
        if (DataManager.MissionActivityAcceptResponse.PresentSumGold > 0)
            rewardDictonary.Add(Constants.PresentTitleResDictonary[Constants.PresentTypeNum.GOLD], DataManager.MissionActivityAcceptResponse.PresentSumGold);

        if (DataManager.MissionActivityAcceptResponse.PresentSumCrystal > 0)
            rewardDictonary.Add(Constants.PresentTitleResDictonary[Constants.PresentTypeNum.CRYSTAL], DataManager.MissionActivityAcceptResponse.PresentSumCrystal);

        if (DataManager.MissionActivityAcceptResponse.PresentSphereCount > 0)
        {
            foreach (var set in DataManager.MissionActivityAcceptResponse.PresentSphereList)
            {
                int rewardValue = 1;
                var key = new SphereInfo(set).SphereName;
                if (rewardDictonary.ContainsKey(key))
                {
                    rewardValue += rewardDictonary[key];
                    rewardDictonary[key] = rewardValue;
                }
                else
                {
                    rewardDictonary.Add(key, 1);
                }
            }
        }

        if (DataManager.MissionActivityAcceptResponse.PresentPawnCount > 0)
        {
            foreach (var set in DataManager.MissionActivityAcceptResponse.PresentPawnList)
            {
                int rewardValue = 1;
                var key = new CharaInfo(set).CharaName;
                if (rewardDictonary.ContainsKey(key))
                {
                    rewardValue += rewardDictonary[key];
                    rewardDictonary[key] = rewardValue;
                }
                else
                {
                    rewardDictonary.Add(key, 1);
                }
            }
        }

        if (rewardDictonary.Count > 0)
        {
            int i = 0;
            foreach (var reward in rewardDictonary)
            {
                rewardString += TextUtil.TextYellow(reward.Key) + TextUtil.TextWhite(":" + reward.Value);
                if (i < rewardDictonary.Count - 1)
                {
                    rewardString += "\n";
                }
                i++;
            }

            ModalCommon.ShowFailReceivePresent(titleText: "報酬", highlightText: rewardString, subText: "プレゼントに贈られました。", options: new ModalCommonOptions()
            {
                closeButtonDelegate = () =>
                {
                    if (navigationScript != null)
                        navigationScript.UpdatePlayerStatus();

                    // Reloading the tab here makes the list, badges and button reflect the state
                    // after the claim.
                    SetUpTab(currentNum);
                }
            });
        }
        else
        {
            SetUpTab(currentNum);
        }
    }

    /// <summary>
    /// isMissionAllAchived is true when no mission of this tab is incomplete or unaccepted, which
    /// also holds when the tab has no missions. isMissionOneAchived is true when at least one is
    /// complete but unaccepted and drives the receive-all button.
    /// </summary>
    private void SetUpTab(MissionTabNum tab)
    {
        missionList = DataManager.MissionActivityFindByUserResponse.MissionList;
        bool isMissionAllAchived = missionList.Where(c => 
            c.mission.type == missionTypeNameDictonary[tab] && (c.is_complete == false || c.is_accept == false)
        ).Count() == 0;
        bool isMissionOneAchived = missionList.Where(c => 
            c.mission.type == missionTypeNameDictonary[tab] && c.is_complete == true && c.is_accept == false
        ).Count() > 0;

        // Daily uses missionAllAchievedObject and normal uses trackRecordAllAchievedObject; the
        // other marker is always hidden.
        if (tab == MissionTabNum.DAILY)
        {
            missionAllAchievedObject.SetActive(isMissionAllAchived);
            trackRecordAllAchievedObject.SetActive(false);
        }
        else if (tab == MissionTabNum.NORMAL)
        {
            missionAllAchievedObject.SetActive(false);
            trackRecordAllAchievedObject.SetActive(isMissionAllAchived);
        }

        ComUtil.ButtonInteractableWithText(allRecieveButton, isMissionOneAchived);
        // Badges are recomputed for both tabs, not just the one shown.
        SetupMissionBadge();

        if (tableView != null)
        {
            // Cells and scroll position are reset before the new tab's data is loaded.
            tableView.ResetCellsAndPosition();
            tableView.LoadData(tab);
        }
    }

    /// <summary>
    /// Each badge counts that tab's missions that are complete but not accepted. Example: three
    /// finished, unclaimed daily missions show 3 on the daily badge whichever tab is open.
    /// </summary>
    private void SetupMissionBadge()
    {
        var tabList = new List<MissionTabNum>() {
            MissionTabNum.DAILY,
            MissionTabNum.NORMAL,
        };
        foreach (var tab in tabList)
        {
            var badgeNum = missionList.Where(c => c.mission.type == missionTypeNameDictonary[tab] && c.is_complete == true && c.is_accept == false).Count();
            if (tab == MissionTabNum.DAILY)
            {
                ComUtil.BadgeDisplay(dailyMissionBadge, badgeNum);
            }
            else if (tab == MissionTabNum.NORMAL)
            {
                ComUtil.BadgeDisplay(normalMissionBadge, badgeNum);
            }
        }
    }
	#endregion Mission List

}
