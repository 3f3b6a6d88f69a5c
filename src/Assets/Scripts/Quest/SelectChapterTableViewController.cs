/*
 * Chapter list that is rebuilt on Start from the play-status quest story list. It keeps stories
 * that are valid and not numbered 10000, taking each row's number and name from chapter master
 * data found by the story's id. A cell press stores the chapter number, redraws all cells so the
 * highlight moves, and tells SelectNormalQuest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

[RequireComponent(typeof(ScrollRect))]
public class SelectChapterTableViewController : TableViewController<SelectChapterItemData> {

    [SerializeField]
    private SelectNormalQuest selectNormalQuest;

    public int SelectedDataNo { get; set; }

    private void LoadData()
    {
        // データの初期化
        tableData.Clear();
        // -1 clears the selection before reload, so no row is highlighted until a press.
        SelectedDataNo = -1;
        // データ取得
        List<Game_Story_TableJson> questStoryList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;

        foreach (var questStory in questStoryList) {

            // 10000 is the same chapter number that SelectEventQuest writes for event stages.
            if (questStory.play_status.is_valid.Value && questStory.no.Value != 10000) {

                var chapter = DataManager.ChapterMasterDataWithId(questStory.id);

                tableData.Add(
                    new SelectChapterItemData() {
                        no = chapter.no.Value
                        , name = chapter.name
                    }
                    );
            }
        }

        // リストの再読み込み
        UpdateContents();
    }

    override protected float CellHeightAtIndex(int index)
    {
        // Each row is 8 units taller than the base height.
        return base.CellHeightAtIndex(index) + 8.0f;
    }

    override protected void Awake()
    {
        base.Awake();
    }

    override protected void Start ()
    {
        base.Start ();

        LoadData();
    }

    public void OnPressCell(SelectChapterTableViewCell cell)
    {
        SelectedDataNo = tableData[cell.DataIndex].no;
        UpdateContents();

        if (selectNormalQuest != null) {
            selectNormalQuest.OnPressCell(SelectNormalQuest.TableViewNum.CHAPTER);
        }
    }
}
