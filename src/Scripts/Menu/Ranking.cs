/*
 * Drives the ranking screen, which has a total tab and a friend tab, each backed by a UI toggle.
 * Awake finds the toggles and the table view and wires each toggle to OnTappedToggle, and Init
 * switches on the starting tab. Choosing a tab goes through SetUpTab. SetUpTab fills the header
 * with the player's own rank, points and reset countdown from DataManager, then reloads the table
 * for that tab. currentNum records the tab on screen, so selecting it again is ignored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class Ranking : CanvasBase
{
	/// <summary>
	/// ランキングボタン辞書
	/// </summary>
	private Dictionary<string,RankingTabNum> rankingToggleDictonary = new Dictionary<string,RankingTabNum>()
	{
		{"ToggleTotal", RankingTabNum.TOTAL },
		{"ToggleFriend", RankingTabNum.FRIEND }
	};
	
	/// <summary>
	/// InitTab fills this in enum order, so index (int)tab gives that tab's toggle, which Init
	/// relies on.
	/// </summary>
	private List<GameObject> rankingToggleArray = new List<GameObject>();

	public enum RankingTabNum {
		TOTAL,
		FRIEND,
	}

    /// <summary>
    /// The tab currently shown; it starts at the enum default, TOTAL.
    /// </summary>
    private RankingTabNum currentNum;
    
    /// <summary>
    /// ランキングとポイント
    /// </summary>
    [SerializeField]
    private Text rankingText;

    /// <summary>
    /// ランキングリセット時間
    /// </summary>
    [SerializeField]
    private Text remainTimeText;

    private RankingTableViewController tableView;
    /// <summary>
    /// Static, so every instance shares it; it is only read here, which makes TOTAL the starting
    /// tab.
    /// </summary>
    private static RankingTabNum initTabNum = RankingTabNum.TOTAL;

    protected override void Awake()
    {
        base.Awake();

        //TabInit
        InitTab();

        tableView = GameObjectHelper.FindDeep(transform, "TableView").gameObject.GetComponent<RankingTableViewController>();
        tableView.LockScroll(1f);
    }

    public override void Init()
    {
        base.Init();
        // Turns the starting tab's toggle on; if this changes the toggle's value, the listener
        // added in InitTab handles the switch.
        rankingToggleArray[(int)InitToggleNum()].GetComponent<Toggle>().isOn = InitToggle(InitToggleNum());
        // The listener skips a tab equal to currentNum, so in that case the starting tab is loaded
        // directly here.
        if(currentNum == InitToggleNum())
        {
            SetUpTab(currentNum);
        }
    }

    /// <summary>
    /// ランキングページのタブ初期化
    /// </summary>
    private void InitTab()
    {
        foreach(RankingTabNum tab in Enum.GetValues(typeof(RankingTabNum)))
        {   
            var rankingType = tab;
            // Finds the dictionary key whose value is this tab; First throws if a tab has no
            // entry.
            var obj = GameObjectHelper.FindDeep(transform, rankingToggleDictonary.First(c => c.Value == rankingType).Key);
            rankingToggleArray.Add(obj);
            var rankingToggle = obj.GetComponent<Toggle>();
            rankingToggle.isOn = InitToggle(rankingType);
            // The lambda captures this iteration's toggle and passes its object name, which
            // OnTappedToggle uses as the dictionary key.
            rankingToggle.onValueChanged.AddListener((c) => { OnTappedToggle(rankingToggle.name, c); }); 
        }
    }
    private RankingTabNum InitToggleNum()
    {
        return initTabNum;
    }

    private bool InitToggle(RankingTabNum num)
    {
        return num == InitToggleNum();
    }

    /// <summary>
    /// ランキングタブトグル変更
    /// </summary>
    public void OnTappedToggle(string name, bool isOn)
    {
        // Acts only when a toggle turns on for a different tab; the off event from the previous
        // toggle and re-selecting the current tab are both ignored.
        if(isOn && !rankingToggleDictonary[name].Equals(currentNum))
        {
            SoundManager.PlaySE(SeNum.UI_TAP);
            SetUpTab(rankingToggleDictonary[name]);
            // currentNum is updated after SetUpTab, so it ends on the tab just loaded.
            currentNum = rankingToggleDictonary[name];
        }
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// テーブルビュースクロール停止
    /// </summary>
    public override void ScrollLock()
    {
        if (tableView != null) {
            tableView.LockScroll(1f);
        }
    }

    /// <summary>
    /// テーブルビュースクロール解除
    /// </summary>
    public override void ScrollUnlock()
    {
        if (tableView != null) {
            tableView.UnlockScroll();
        }
    }

    /// <summary>
    /// 総合順位Tab
    /// </summary>
    public void OnClickTotalRankingTab()
    {
        OnClickRankingTab(
            DataManager.MultiplayRankingResponse.MyAllRanking,
            DataManager.MultiplayRankingResponse.MyContribution,
			DataManager.MultiplayLookupResponse.RankingMax,
            (long)DataManager.RaidEvent.end_at,
            RankingTabNum.TOTAL);
    }

    /// <summary>
    /// 身内ランキングTab
    /// </summary>
    public void OnClickFriendRankingTab()
    {
        OnClickRankingTab(
            DataManager.MultiplayRankingResponse.MyFriendRanking,
            DataManager.MultiplayRankingResponse.MyContribution,
			DataManager.MultiplayLookupResponse.RankingMax,
            (long)DataManager.RaidEvent.end_at,
            RankingTabNum.FRIEND);
    }



    /// <summary>
    /// ランキングの該当ランキングTabボタンタップ
    /// </summary>
    public void OnClickRankingTab(int rankingValue,int contributionValue, int? rankingMax, long remainTime, RankingTabNum tab)
    {
        // Rank text comes from ComUtil.MakeRankingText with the ranking cap, and points go through
        // ComUtil.ClampMin with 0 before the pt suffix. The header reads rank / points, the same
        // format as each table row.
        var rankingValueText = TextUtil.TextPink(ComUtil.MakeRankingText(rankingValue, rankingMax));
        var contributionText = TextUtil.TextYellow(ComUtil.ClampMin(contributionValue, 0) + "pt");
        rankingText.text = string.Format("{0} / {1}", rankingValueText, contributionText);
        remainTimeText.text = "あと" + TextUtil.TextRed(TimeUtil.SecondsValueAfterDHMStringFromNow(remainTime))+ "でリセットされます";
    }

    //キャラクター詳細画面へ遷移
    public void OnTappedCharaIcon()
    {
        if (navigationScript != null)
        {
            navigationScript.OnTappedButtonCharaDetail();
        }
    }

    private void SetUpTab(RankingTabNum tab)
    {
        // Fills the header first, then clears the table's cells and position before loading the
        // chosen tab's rows.
        if(tab == RankingTabNum.TOTAL){
                OnClickTotalRankingTab();
        } else if(tab == RankingTabNum.FRIEND){
                OnClickFriendRankingTab();
        }

        if (tableView != null) {
            tableView.ResetCellsAndPosition();
            tableView.LoadData(tab);
        }
    }
}
