/*
 * Fills the notice table from DataManager.InformationGetResponse.DiaplayList when the component
 * starts, one row per entry carrying id, subject and update time. On a row tap it plays the tap
 * sound and opens the detail modal for that row's id.
 */
using UnityEngine;
using UnityEngine.UI;

public class InformationListItemData : ItemDataBase
{
    public int? id;
    public string title;
    public long? updatedAt;
}

/// <summary>
/// お知らせ一覧のテーブル (DataManager.InformationGetResponse の表示リスト)
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class InformationListTableViewController : TableViewController<InformationListItemData>
{
    public void LoadData()
    {
        // Cleared first so a reload replaces the rows instead of appending duplicates.
        tableData.Clear();
        foreach (var information in DataManager.InformationGetResponse.DiaplayList)
        {
            tableData.Add(new InformationListItemData() { id = information.id, title = information.subject, updatedAt = information.updated_at });
        }
        UpdateContents();
    }

    public void OnPressCell(InformationListTableViewCell cell)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);
        ModalInformationDetail.Show(new ModalInformationDetailOptions() { id = tableData[cell.DataIndex].id });
    }

    protected override void Start()
    {
        base.Start();
        LoadData();
    }
}
