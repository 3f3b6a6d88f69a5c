/*
 * Event list that, on Start, reads the event episodes from the play-status response and shows the
 * table group only if that list is not empty. It adds a row, with number and banner URL from
 * episode master data, for each valid episode. A cell press stores the episode number, redraws all
 * cells and hands off to SelectEventQuest, which reloads the stage list.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

[RequireComponent(typeof(ScrollRect))]
public class SelectEventTableViewController : TableViewController<SelectEventItemData> {

    [SerializeField]
    private SelectEventQuest selectEventQuest;

    [SerializeField]
    private GameObject tableViewGroup;

    public int SelectedDataNo { get; set; }

    private void LoadData()
    {
        // データの初期化
        tableData.Clear();
        SelectedDataNo = -1;
        // データ取得
        var eventEpisodeList = DataManager.PlayQuestFindAllQuestWithPlayStatusResponse.EventEpisodeList;

        // Visibility uses the unfiltered count, so a list of only invalid events still shows the
        // group with no rows.
        if (eventEpisodeList.Count > 0) {
            EnableTableView();
        } else {
            DisableTableView();
        }
        // イベントバナーセル
        foreach (var eventEpisode in eventEpisodeList) {
            if (eventEpisode.play_status.is_valid.Value) {

                var episodeMasterData = DataManager.EpisodeMasterDataWithId(eventEpisode.id);

                tableData.Add(
                    new SelectEventItemData() {
                                   no = episodeMasterData.no.Value
                                 , bannerUrl = episodeMasterData.image_banner_url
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
    }

    override protected void Start ()
    {
        base.Start ();

        LoadData();
    }

    public void EnableTableView ()
    {
        if (tableViewGroup != null) {
            tableViewGroup.SetActive(true);
        }
    }

    public void DisableTableView ()
    {
        if (tableViewGroup != null) {
            tableViewGroup.SetActive(false);
        }
    }

    public void OnPressCell(SelectEventTableViewCell cell)
    {
        // SelectEventQuest reads SelectedDataNo during the notify call below, so it must be stored
        // first.
        SelectedDataNo = tableData[cell.DataIndex].no;
        UpdateContents();

        if (selectEventQuest != null) {
            selectEventQuest.OnPressCell(SelectEventQuest.TableViewNum.EVENT);
        }
    }
}
