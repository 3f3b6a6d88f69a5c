/*
 * Episode list for the chapter chosen in SelectNormalQuest, hidden in Awake and left empty until
 * ReloadData is called. LoadData finds the quest story whose number equals SelectedChapterNo and
 * writes that chapter's name in yellow into the title. It then adds a row for each episode whose
 * play status is valid, with number and name from episode master data and badges from play status.
 * A cell press stores the episode number, redraws all cells and notifies SelectNormalQuest, while
 * Enable and Disable swap the table, scroll bar and title against the chapter prompt text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
using System.Linq;

[RequireComponent(typeof(ScrollRect))]
public class SelectEpisodeTableViewController : TableViewController<SelectEpisodeItemData> {

    [SerializeField]
    private SelectNormalQuest selectNormalQuest;
    [SerializeField]
    private GameObject tableView;
    [SerializeField]
    private GameObject scrollBar;
    [SerializeField]
    private GameObject selectChapterTextObject;
    [SerializeField]
    private GameObject TitleGroup;

    public int SelectedDataNo { get; set; }

    private void LoadData()
    {
        // データの初期化
        tableData.Clear();
        // -1 leaves every row unhighlighted after a reload.
        SelectedDataNo = -1;
        // データ取得
        List<Game_Story_TableJson> questStoryList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;

        // MasterDataに存在しない処理なので取得方法が変わる
        var selectedChapterJson = DataManager.ChapterMasterDataWithId(
            questStoryList.First(
                q => q.no == selectNormalQuest.SelectedChapterNo
                ).id
            );

        GameObjectHelper.FindGameObject(TitleGroup, "TextTitle").GetComponent<Text>().text =
            TextUtil.TextYellow(
                selectedChapterJson.name
        );

        // エピソードリスト
        List<Game_Episode_TableJson> episodeList = questStoryList.First(q => q.no == selectNormalQuest.SelectedChapterNo).episode;

        // エピソード
        foreach (var episode in episodeList) {

            // 表示対象か？
            if (episode.play_status.is_valid == true) {

                // エピソードマスターデータ取得
                var episodeMasterData = DataManager.EpisodeMasterDataWithId(episode.id);

                tableData.Add(
                    new SelectEpisodeItemData() {
                                   no = episodeMasterData.no.Value
                                 , name = episodeMasterData.name
                                 , isNew = episode.play_status.is_new.Value
                                 , isClear = episode.play_status.is_clear.Value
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

        // Starts hidden, showing the chapter prompt until EnableTableView is called.
        DisableTableView();
    }

    override protected void Start ()
    {
        base.Start ();
    }

    public void ReloadData()
    {
        LoadData();
    }

    public void OnPressCell(SelectEpisodeTableViewCell cell)
    {
        SelectedDataNo = tableData[cell.DataIndex].no;
        // Redrawing every visible cell moves the highlight to the new selection.
        UpdateContents();

        if (selectNormalQuest != null) {
            selectNormalQuest.OnPressCell(SelectNormalQuest.TableViewNum.EPISODE);
        }
    }

    public void EnableTableView ()
    {
        if (tableView != null) {
            tableView.SetActive(true);
        }
        if (scrollBar != null) {
            scrollBar.SetActive(true);
        }
        if (TitleGroup != null) {
            TitleGroup.SetActive(true);
        }
        if (selectChapterTextObject != null) {
            selectChapterTextObject.SetActive(false);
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
        if (TitleGroup != null) {
            TitleGroup.SetActive(false);
        }
        if (selectChapterTextObject != null) {
            selectChapterTextObject.SetActive(true);
        }
    }
}
