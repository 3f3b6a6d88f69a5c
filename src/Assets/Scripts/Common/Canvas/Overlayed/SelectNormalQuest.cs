/*
 * Drives a three-step quest picker in which a chapter list, an episode list and a stage list share
 * one sliding group, and picking a stage opens a difficulty modal. currentTableViewNum holds the
 * current step. Cell presses from the table controllers advance it through OnPressCell, and the
 * back button steps it back. Each step records a Selected*No value that the next table's
 * ReloadData reads. SlideTableView sets isAnimating, which blocks input until
 * CompleteTableViewSlideHandler clears it. When that handler runs in the LEVEL step, it copies all
 * four selections into DataManager and hands over to the navigation script.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using StansAssets.Animation;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SelectNormalQuest : CanvasBase {

    /// <summary>
    /// Picker steps in order: CHAPTER through STAGE match the three tables, and LEVEL means the
    /// difficulty modal is open or a level has been chosen.
    /// </summary>
    public enum TableViewNum {
		CHAPTER = 0,
		EPISODE,
		STAGE,
		LEVEL,
	}

    /// <summary>
    /// The stage table's LoadData reads the chapter and episode numbers to find the stages to list,
    /// so both must be set before it reloads.
    /// </summary>
    public int SelectedChapterNo { get; set; }
    public int SelectedEpisodeNo { get; set; }
    public int SelectedStageNo { get; set; }
    /// <summary>
    /// Set from the index the difficulty modal passes back, and copied to DataManager only when the
    /// closing slide finishes.
    /// </summary>
    public int SelectedLevelIndex { get; set; }

    /// <summary>
    /// Holds the tables side by side; each SlideTableView call moves it 380 units along x.
    /// </summary>
    [SerializeField]
    private GameObject tableViewGroup;

    [SerializeField]
    private SelectChapterTableViewController selectChapterTableView;
    [SerializeField]
    private SelectEpisodeTableViewController selectEpisodeTableView;
    [SerializeField]
    private SelectNormalStageTableViewController selectStageTableView;

    /// <summary>
    /// Starts at CHAPTER, the enum's default, and is the only state that the back button and
    /// OnPressCell switch on.
    /// </summary>
    private TableViewNum currentTableViewNum;

    /// <summary>
    /// Filled in Awake with the three controllers so that scroll locking and unlocking apply to all
    /// of them at once.
    /// </summary>
    private List<ITableViewController> tableViewList = new List<ITableViewController>();
    /// <summary>
    /// True from SlideTableView until iTween calls CompleteTableViewSlideHandler; back and cell
    /// presses are ignored in between so the step can't change mid-slide.
    /// </summary>
    private bool isAnimating = false;

    /// <summary>
    /// Target x of the slide, kept between calls; when the scaler or group lookup fails, the
    /// previous target is used again.
    /// </summary>
    Vector2 slideAnchoredPosition = new Vector2();

    #region Overrid Methods

    protected override void Awake() {
        base.Awake ();

        // The tables start scroll-locked, and ScrollUnlock releases all three.
        if (tableViewList != null) {
            tableViewList.Add (selectChapterTableView);
            tableViewList.Add (selectEpisodeTableView);
            tableViewList.Add (selectStageTableView);

            foreach (ITableViewController tableViewController in tableViewList) {
                tableViewController.LockScroll (1.0f);
            }
        }

        if (backButton != null) {
            // Clearing the listeners first leaves exactly one handler on the button, so one tap
            // steps back only once.
            backButton.onClick.RemoveAllListeners ();
            backButton.onClick.AddListener (() => { OnClickedBackButton (); } );
        }
    }

    protected override void Start() {
        base.Start ();
    }

    protected override void Update() {
        base.Update ();
    }

	public override void ScrollLock() {
        if (tableViewList != null) {
            foreach (ITableViewController tableViewController in tableViewList) {
                tableViewController.LockScroll (1.0f);
            }
        }
    }

	public override void ScrollUnlock() {
        if (tableViewList != null) {
            foreach (ITableViewController tableViewController in tableViewList) {
                tableViewController.UnlockScroll ();
            }
        }
    }

    #endregion

    /// <summary>
    /// Steps back one level. From CHAPTER or EPISODE it leaves the screen, and from STAGE it slides
    /// back to the episodes. In LEVEL no case matches, so only the sound plays.
    /// </summary>
    public void OnClickedBackButton() {
        if (isAnimating) {
            return;
        }

        SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);

        switch (currentTableViewNum) {
        case TableViewNum.CHAPTER:
            {
                if (navigationScript != null) {
                    navigationScript.PopCanvas();
                }
            }
            break;

        case TableViewNum.EPISODE:
            {
                // The episode table is enabled in place without a slide, so leaving from EPISODE
                // works like leaving from CHAPTER apart from this reset.
                currentTableViewNum = TableViewNum.CHAPTER;

                if (navigationScript != null) {
                    navigationScript.PopCanvas();
                }
            }
            break;

        case TableViewNum.STAGE:
            {
                currentTableViewNum = TableViewNum.EPISODE;
                // A direction of -1 moves the group +380 on x, undoing the slide that the first
                // episode tap made.
                SlideTableView(-1);
            }
            break;
        }
    }

    /// <summary>
    /// A table controller calls this with the table that owns the tapped cell. The first tap on a
    /// table records the choice and advances one step; later taps on the same table only change the
    /// choice and reload the next table.
    /// </summary>
    public void OnPressCell(TableViewNum index) {
        if (isAnimating) {
            return;
        }

        SoundManager.PlaySE(SeNum.UI_TAP);

        switch (index) {
        case TableViewNum.CHAPTER:
            {
                // On the first chapter tap only, this checks the navigation script's play gate,
                // switches to EPISODE and enables the episode table without sliding.
                if (currentTableViewNum != TableViewNum.EPISODE) {
                    if (!navigationScript.CanPlayQuest()) {
                        return;
                    }

                    currentTableViewNum = TableViewNum.EPISODE;

                    if (selectEpisodeTableView != null) {
                        selectEpisodeTableView.EnableTableView ();
                    }
                }

                // The chapter number must be stored before ReloadData so that the episode table
                // loads for the newly tapped chapter.
                if (selectChapterTableView != null && selectEpisodeTableView != null) {
                    SelectedChapterNo = selectChapterTableView.SelectedDataNo;
                    selectEpisodeTableView.ReloadData ();
                }
            }
            break;

        case TableViewNum.EPISODE:
            {
                // Only the first episode tap slides; taps made while already on STAGE just reload
                // the stage list for the new episode.
                if (currentTableViewNum != TableViewNum.STAGE) {
                    currentTableViewNum = TableViewNum.STAGE;
                    SlideTableView(1);
                }

                if (selectEpisodeTableView != null && selectStageTableView != null) {
                    // Stored before ReloadData, because the stage table's LoadData looks the
                    // episode up by this number.
                    SelectedEpisodeNo = selectEpisodeTableView.SelectedDataNo;
                    selectStageTableView.ReloadData ();
                }
            }
            break;

        case TableViewNum.STAGE:
            {
                // Moving to LEVEL stops a second stage tap from opening another modal; the modal's
                // negative button returns the state to STAGE.
                if (currentTableViewNum != TableViewNum.LEVEL) {
                    currentTableViewNum = TableViewNum.LEVEL;
                    SelectedStageNo = selectStageTableView.SelectedDataNo;
                    SelectQuestLevel ();
                }
            }
            break;
        }
    }

    /// <summary>
    /// Finds the chosen quest in the play-status response by chapter, episode and stage number,
    /// then builds one modal row per offered difficulty from the master data and play status. Each
    /// First call throws if its number has no match.
    /// </summary>
    public void SelectQuestLevel()
    {
        List<Game_Story_TableJson> questStoryList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;
        List<Game_Episode_TableJson> episodeList = questStoryList.First(info => info.no == SelectedChapterNo).episode;
        List<Game_Quest_TableJson> questList = episodeList.First(info => info.no == SelectedEpisodeNo).stage;
        Game_Quest_TableJson targetQuest = questList.First (info => info.no == SelectedStageNo);

        Game_Quest_TableJson stage = DataManager.StageMasterDataWithId(targetQuest.id);

        List<QuestLevelInfo> buttonTextArray = new List<QuestLevelInfo>();

        // Easy is offered whenever the master data defines it, normal needs easy cleared, and hard
        // needs normal cleared. For example, if easy is cleared and normal is not, the rows are
        // easy and normal, and hard stays hidden even though it is defined.
        if (stage.data.difficulty.easy != null)
        {
            int vitalCost = (int)stage.data.difficulty.easy.cost;
            int battleCost = (int)targetQuest.battle_info.easy.count;             
            // A level counts as new until it has been played once.
            bool isNew = !(bool)targetQuest.play_status.easy.is_played;                      
            bool isClear = (bool)targetQuest.play_status.easy.is_clear;

            buttonTextArray.Add(new QuestLevelInfo() { level = Constants.BATTLE_LEVEL_NAME[0], vital = vitalCost, battle = battleCost, condition = stage.data.difficulty.easy.conditions.detail, isNew = isNew, isClear = isClear });
        }

        if (stage.data.difficulty.normal != null && (bool)targetQuest.play_status.easy.is_clear) {
            int vitalCost = (int)stage.data.difficulty.normal.cost;
            int battleCost = (int)targetQuest.battle_info.normal.count;
            bool isNew = !(bool)targetQuest.play_status.normal.is_played;              
            bool isClear = (bool)targetQuest.play_status.normal.is_clear;

            buttonTextArray.Add(new QuestLevelInfo() { level = Constants.BATTLE_LEVEL_NAME[1], vital = vitalCost, battle = battleCost, condition = stage.data.difficulty.normal.conditions.detail, isNew = isNew, isClear = isClear });
        }

        if (stage.data.difficulty.hard != null && (bool)targetQuest.play_status.normal.is_clear) {
            int vitalCost = (int)stage.data.difficulty.hard.cost;
            int battleCost = (int)targetQuest.battle_info.hard.count;
            bool isNew = !(bool)targetQuest.play_status.hard.is_played;          
            bool isClear = (bool)targetQuest.play_status.hard.is_clear;

            buttonTextArray.Add(new QuestLevelInfo() { level = Constants.BATTLE_LEVEL_NAME[2], vital = vitalCost, battle = battleCost, condition = stage.data.difficulty.hard.conditions.detail, isNew = isNew, isClear = isClear });
        }

        var options = new ModalSelectQuestLevelOptions {
            levelInfo = buttonTextArray,
            buttonDelegate = (int index) => {
                SelectedLevelIndex = index;
                SlideTableView(-1);
            },
            negativeButtonDelegate = () => {
                currentTableViewNum = TableViewNum.STAGE;
            }
        };

		ModalSelectQuestLevel.Show(stage.data.name, options);
    }

    // スライドアニメーション

    private void SlideTableView(int direction)
    {
        // A positive direction moves the group 380 units left to show the next table; any other
        // value moves it 380 units right. The target is taken from the group's current anchored
        // position. The flag is set before the tween starts so input stays blocked until iTween
        // calls CompleteTableViewSlideHandler on this object.
        isAnimating = true;
        SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);

        CanvasScaler canvasScaler = null;
        RectTransform rectTransform = null;

        if (canvas != null) {
            canvasScaler = canvas.GetComponent<CanvasScaler>();
        }

        if (tableViewGroup != null) {
            rectTransform = tableViewGroup.GetComponent<RectTransform>();
        }

        if (canvasScaler != null && tableViewGroup != null) {
            slideAnchoredPosition = rectTransform.anchoredPosition;
            slideAnchoredPosition.x += direction > 0 ? -380f : 380f;
        }
        iTween.MoveTo(tableViewGroup, iTween.Hash("x", slideAnchoredPosition.x, "time", Constants.ANIMATION_TIME, "isLocal", true, "oncomplete", "CompleteTableViewSlideHandler", "oncompletetarget", gameObject));
    }

    private void CompleteTableViewSlideHandler()
    {
        // Clears the input block. Only in LEVEL, which is reached through the modal's level
        // button, does the handler publish the four selections to DataManager and tell the
        // navigation script to move on.
        isAnimating = false;

        switch (currentTableViewNum) {
        case TableViewNum.CHAPTER:
        case TableViewNum.EPISODE:
        case TableViewNum.STAGE:
            break;

        case TableViewNum.LEVEL:
            DataManager.SelectedChapterNo = SelectedChapterNo;
            DataManager.SelectedEpisodeNo = SelectedEpisodeNo;
            DataManager.SelectedStageNo = SelectedStageNo;
            DataManager.SelectedLevelIndex = SelectedLevelIndex;
            navigationScript.OnTappedButtonSelectHelper ();
            break;
        }
    }
}
