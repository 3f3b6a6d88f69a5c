/*
 * Shows one notice row, its title plus a date-only update time, and passes taps up to the list
 * controller it sits under.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お知らせ一覧のセル
/// </summary>
public class InformationListTableViewCell : TableViewCell<InformationListItemData>
{
    [SerializeField]
    private Text titleText;

    [SerializeField]
    private Text timeText;

    public override void UpdateContent(InformationListItemData itemData)
    {
        titleText.text = itemData.title;
        timeText.text = TimeUtil.ConvertUnixTimeToString(itemData.updatedAt, false);
    }

    public void OnClickCell()
    {
        // The lookup returns null when there is no such parent.
        GetComponentInParent<InformationListTableViewController>().OnPressCell(this);
    }
}
