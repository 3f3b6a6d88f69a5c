/*
 * Event quest screen that links the event list with the stage list. Awake registers both tables,
 * turns off cell reuse on the stage table and locks their scrolling; ScrollLock and ScrollUnlock
 * then act on both. The first event press checks whether a quest can be played and reveals the
 * stage table, and each allowed event press reloads the stages for the chosen event. A stage press
 * writes the chapter, episode, stage and level index into DataManager and navigates to helper
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectEventQuest : CanvasBase {

    [SerializeField]
    private SelectEventTableViewController selectEventTableView;
    [SerializeField]
    private SelectEventStageTableViewController selectStageTableView;

    public int SelectedEpisodeNo { get; set; }
    public int SelectedStageNo { get; set; }

    /// <summary>
    /// Starts as EVENT, the enum's first member, until the first allowed event press.
    /// </summary>
    private TableViewNum currentTableViewNum;

    /// <summary> Tableviewのリスト </summary>
    private List<ITableViewController> tableViewList = new List<ITableViewController> ();

    public enum TableViewNum {
                                EVENT
                              , STAGE
    }

    override protected void Awake ()
    {
        base.Awake();

        // リストの取得
        if (tableViewList != null) {
            tableViewList.Add(selectEventTableView);
            tableViewList.Add(selectStageTableView);

            // セルの再利用を禁止する
            selectStageTableView.NoReuseCell();

            // スクロールをロック
            foreach (var tableView in tableViewList) {
                tableView.LockScroll();
            }
        }
    }

    override protected void Start ()
    {
        base.Start ();
    }

    override protected void Update() {
        base.Update();
    }

    override public void ScrollLock ()
    {
        if (tableViewList != null) {
            foreach (var tableView in tableViewList) {
                tableView.LockScroll();
            }
        }
    }

    override public void ScrollUnlock ()
    {
        if (tableViewList != null) {
            foreach (var tableView in tableViewList) {
                tableView.UnlockScroll();
            }
        }
    }

    /// <summary>
    /// タッチされたyセルに応じて動作
    /// </summary>
    public void OnPressCell(TableViewNum index)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        switch (index) {
            // セレクトイベントのセルが押された時
            case TableViewNum.EVENT:

                // Once STAGE is reached, later event presses skip the CanPlayQuest check and only
                // reload the stage list.
                if (currentTableViewNum != TableViewNum.STAGE) {

                    // プレイクエストできない場合、遷移しない
                    if (navigationScript.CanPlayQuest() == false) {
                        return;
                    }

                    currentTableViewNum = TableViewNum.STAGE;

                    // 次に選択することになるListViewを時エリアに返却しちゃう
                    if (selectStageTableView != null) {
                        selectStageTableView.EnableTableView();
                    }
                }
                if (selectEventTableView != null && (selectStageTableView != null)) {
                    // SelectedEpisodeNo must be set before ReloadData, because the stage list
                    // looks up its event by this number.
                    SelectedEpisodeNo = selectEventTableView.SelectedDataNo;
                    selectStageTableView.ReloadData();
                }
                break;

            case TableViewNum.STAGE:
                if (selectStageTableView != null) {
                    SelectedStageNo = selectStageTableView.SelectedDataNo;

                    // Chapter number 10000 marks these selections; it is the same number the
                    // chapter list leaves out.
                    DataManager.SelectedChapterNo = 10000;
                    DataManager.SelectedEpisodeNo = SelectedEpisodeNo;
                    DataManager.SelectedStageNo = SelectedStageNo;

                    // The level index is reset to 0 on every stage press.
                    DataManager.SelectedLevelIndex = 0;
                    navigationScript.OnTappedButtonSelectHelper();
                }
             
                break;
        }
    }
}
