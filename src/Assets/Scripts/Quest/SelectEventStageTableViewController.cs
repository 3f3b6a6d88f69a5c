/*
 * Stage list for the event chosen in SelectEventQuest, hidden in Awake and filled only when
 * ReloadData runs. LoadData finds the event episode whose number equals SelectedEpisodeNo and
 * shows its name and, unless the event is endless, its remaining time. It then adds a row for each
 * valid stage using the easy difficulty's cost, battle count and condition. Selection is tracked
 * through the pressed cell itself rather than by redrawing all cells, and each press goes on to
 * SelectEventQuest, which stores the stage and navigates.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
using System.Linq;

[RequireComponent(typeof(ScrollRect))]
public class SelectEventStageTableViewController : TableViewController<SelectEventStageItemData> {

    [SerializeField]
    private SelectEventQuest selectEventQuest;

    [SerializeField]
    private GameObject tableView;
    [SerializeField]
    private GameObject scrollBar;
    [SerializeField]
    private GameObject selectEventObject;
    [SerializeField]
    private GameObject titleGroup;

    /// <summary>
    /// Last pressed cell, used to clear its highlight on the next press.
    /// </summary>
    private SelectEventStageTableViewCell selectedCell;

    public int SelectedDataNo { get; set; }

    private void LoadData()
    {
        // データの初期化
        tableData.Clear();
        // Cleared on reload so that a press after reloading does not call Deselected on a cell
        // from the previous list.
        selectedCell = null;
        SelectedDataNo = -1;
        // データ取得
        List<Game_Episode_TableJson> eventEpisodeList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.EventEpisodeList;
        // First throws InvalidOperationException when no event matches, so SelectedEpisodeNo must
        // be set before ReloadData.
        Game_Episode_TableJson selectedEvent = eventEpisodeList.First(e => e.no == selectEventQuest.SelectedEpisodeNo);
        var selectedEpisodeJson = DataManager.EpisodeDataWithId(selectedEvent.id);

        List<Game_Quest_TableJson> stageList = selectedEvent.stage;

        GameObjectHelper.FindDeep(titleGroup, "TextTitleBody", false).GetComponent<Text>().text =
            TextUtil.TextYellow(
                selectedEpisodeJson.name
        );

        var remainTimeObject = GameObjectHelper.FindDeep(titleGroup, "TextRemainTime", true);
        remainTimeObject.SetActive(!selectedEvent.play_status.is_endless.Value);
        // For a timed event the text reads 残り followed by TimeUtil.SecondsValueToDHMString of
        // remain_time, in red.
        if (selectedEvent.play_status.is_endless.Value == false) {
            remainTimeObject.GetComponent<Text>().text = TextUtil.TextRed(
                "残り" + TimeUtil.SecondsValueToDHMString(selectedEvent.play_status.remain_time)
            );
        }

        foreach (var stage in stageList) {
            if (stage.play_status.is_valid == true) {

                var stageMasterData = DataManager.StageMasterDataWithId(stage.id);

                // Cost comes from stage master data and the battle count from the stage's
                // battle_info, both for easy difficulty.
                tableData.Add(
                    new SelectEventStageItemData() {
                        no = stage.no.Value
                        , name = stageMasterData.data.name
                        , vital = stageMasterData.data.difficulty.easy.cost.Value
                        , battle = stage.battle_info.easy.count.Value
                        , isNew = stage.play_status.is_new.Value
                        , isClear = stage.play_status.is_clear.Value
                        , conditon = stageMasterData.data.difficulty.easy.conditions.detail
                    }
                );
            }
        }

        // リストの再読み込み
        UpdateContents();
    }

    override protected float CellHeightAtIndex(int index)
    {
        return base.CellHeightAtIndex(index) + 8.0f;
    }

    override protected void Awake()
    {
        base.Awake();

        DisableTableView();
    }

    override protected void Start ()
    {
        base.Start ();
    }

    public void EnableTableView ()
    {
        if (tableView != null) {
            tableView.SetActive(true);
        }
        if (scrollBar != null) {
            scrollBar.SetActive(true);
        }
        if (titleGroup != null) {
            titleGroup.SetActive(true);
        }
        if (selectEventObject != null) {
            selectEventObject.SetActive(false);
        }
    }

    public void DisableTableView ()
    {
        if (tableView != null) {
            tableView.SetActive(false);
        }
        if (scrollBar != null) {
            scrollBar.SetActive(false);
        }
        if (titleGroup != null) {
            titleGroup.SetActive(false);
        }
        if (selectEventObject != null) {
            selectEventObject.SetActive(true);
        }
    }

    public void ReloadData()
    {
        LoadData();
    }

    public void OnPressCell(SelectEventStageTableViewCell cell)
    {
        SelectedDataNo = tableData[cell.DataIndex].no;

        // ひとつ前に選択されたセルの更新を行う
        if (selectedCell != null) {
            selectedCell.Deselected();
        }

        cell.Selected();
        selectedCell = cell;

        if (selectEventQuest != null) {
            selectEventQuest.OnPressCell(SelectEventQuest.TableViewNum.STAGE);
        }
    }
}
