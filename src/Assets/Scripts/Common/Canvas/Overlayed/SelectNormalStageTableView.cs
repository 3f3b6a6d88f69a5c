/*
 * Lists the stages of the chosen episode for the quest picker. The controller reads the chapter
 * and episode numbers from SelectNormalQuest and builds one SelectNormalStageItemData per valid
 * stage from the play-status response and the master data. Each cell shows the stage name, new and
 * clear badges, and three per-level clear marks. A tapped row becomes SelectedDataNo, which turns
 * its name yellow on redraw, and the tap is passed on to SelectNormalQuest as a STAGE press.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;
using System.Linq;

public class SelectNormalStageItemData : ItemDataBase {
    public int no;
    public string name;
    public bool isNew;
    public bool isClear;
    /// <summary>
    /// Clear flags for easy, normal and hard, in that order; a level with no play status counts as
    /// not cleared.
    /// </summary>
    public List<bool> isClearLevel;
}

public class SelectNormalStageTableViewCell : TableViewCell<SelectNormalStageItemData> {

    [SerializeField]
    private SelectNormalStageTableViewController tableView;

    [SerializeField]
    private Text stageNameText;

    [SerializeField]
    private GameObject isNewImage;

    [SerializeField]
    private GameObject isClearImage;

    [SerializeField]
    private List<GameObject> isClearLevelImage;

    private SelectNormalStageItemData selectStageItemData;

    /// <summary>
    /// The highlight is decided again on every redraw by comparing the row with the controller's
    /// SelectedDataNo, so a reused cell drops any highlight from an earlier row.
    /// </summary>
    public override void UpdateContent(SelectNormalStageItemData itemData) {
        selectStageItemData = itemData;

        if (tableView != null) {
            if (tableView.SelectedDataNo == itemData.no) {
                Selected ();
            } else {
                Deselected ();
            }
        }

        isNewImage.SetActive(itemData.isNew);
        isClearImage.SetActive(itemData.isClear);

        // isClearLevel is read in step with the image list, so it needs at least as many entries
        // as there are images; LoadData always supplies three.
        int index = 0;
        foreach (GameObject i in isClearLevelImage) {
            i.SetActive (itemData.isClearLevel [index]);
            index++;
        }   
    }

    public void Selected() {
        stageNameText.text = TextUtil.TextYellow(selectStageItemData.name);
    }

    public void Deselected() {
        stageNameText.text = selectStageItemData.name;
    }
}

[RequireComponent(typeof(ScrollRect))]
public class SelectNormalStageTableViewController : TableViewController<SelectNormalStageItemData> {
    [SerializeField]
    private SelectNormalQuest selectNormalQuest;

    [SerializeField]
    private Text titleText;

    /// <summary>
    /// Stage number of the tapped row, or -1 after a reload so that no row is highlighted.
    /// </summary>
    public int SelectedDataNo {
        get; set;
    }

    /// <summary>
    /// Clears the rows and the selection, then rebuilds them for the parent's SelectedChapterNo and
    /// SelectedEpisodeNo. Each First call throws if its number is missing from the response.
    /// </summary>
    private void LoadData()
    {
        tableData.Clear ();
        SelectedDataNo = -1;

        List<Game_Story_TableJson> questStoryList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;
        List<Game_Episode_TableJson> episodeList = questStoryList.First(info => info.no == selectNormalQuest.SelectedChapterNo).episode;
        // The episode's id keys the master-data lookup, which here supplies only the title.
        int? stage_id = episodeList.First (info => info.no == selectNormalQuest.SelectedEpisodeNo).id;
        // 選択したエピソードのデータ取得
        Game_Episode_TableJson selectedEpisode = DataManager.EpisodeMasterDataWithId(stage_id);

        titleText.text = TextUtil.TextYellow(selectedEpisode.name);

        List<Game_Quest_TableJson> questList = episodeList.First (info => info.no == selectNormalQuest.SelectedEpisodeNo).stage;

        foreach (Game_Quest_TableJson quest in questList) {
            // Stages whose play status is not valid get no row at all.
            if((bool)quest.play_status.is_valid){
                Game_Quest_TableJson stage = DataManager.StageMasterDataWithId(quest.id);
                List<bool> isClearLevel = new List<bool>();
                isClearLevel.Add((quest.play_status.easy != null)?(bool)quest.play_status.easy.is_clear:false);
                isClearLevel.Add((quest.play_status.normal != null)?(bool)quest.play_status.normal.is_clear:false);
                isClearLevel.Add((quest.play_status.hard != null)?(bool)quest.play_status.hard.is_clear:false);

				tableData.Add(new SelectNormalStageItemData { no = (int)stage.no, name = stage.data.name, isNew = (bool)quest.play_status.is_new, isClear = (bool)quest.play_status.is_clear, isClearLevel = isClearLevel });
            }

        }

        UpdateContents ();
    }
        
    /// <summary>
    /// Adds 8 units of spacing below each row.
    /// </summary>
    protected override float CellHeightAtIndex (int index) {
        return base.CellHeightAtIndex (index) + 8f;
    }

    protected override void Awake () {
        base.Awake ();
    }

    protected override void Start () {
        base.Start ();
    }

    public void ReloadData() {
        LoadData ();
    }

    public void OnPressCell(SelectNormalStageTableViewCell cell) {
		// DataIndex maps the cell back to its row. UpdateContents redraws the list so only this
		// row is yellow before the parent hears about the tap.
		SelectedDataNo = tableData[cell.DataIndex].no;
		UpdateContents();

        if (selectNormalQuest != null) {
            selectNormalQuest.OnPressCell (SelectNormalQuest.TableViewNum.STAGE);
        }
    }
}
