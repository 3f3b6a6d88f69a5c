/*
 * Chapter row that redraws itself against the controller's SelectedDataNo. The matching row gets a
 * yellow name and the active arrow; every other row gets the plain name and the inactive arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectChapterTableViewCell : TableViewCell<SelectChapterItemData> {

    [SerializeField]
    private SelectChapterTableViewController tableView;

    [SerializeField]
    private Text chapterNameText;
    [SerializeField]
    private GameObject arrowGroup;

    private SelectChapterItemData selectChapterItemData;

    /// <summary>
    /// 表示する要素の更新処理
    /// </summary>
    public override void UpdateContent (SelectChapterItemData itemData)
    {
        selectChapterItemData = itemData;

        // With no controller assigned, the text and arrows are left as they were.
        if (tableView != null) {
            if (tableView.SelectedDataNo == itemData.no) {
                Selected();
            } else {
                Deselected();
            }
        }
    }

    public void Selected()
    {
        chapterNameText.text = TextUtil.TextYellow(selectChapterItemData.name);

        // Both arrow children are looked up by name under arrowGroup on each call, and their
        // states are always set as opposites.
        GameObjectHelper.FindDeep(arrowGroup, "ImageInactiveArrow", true)
            .SetActive(false);
        GameObjectHelper.FindDeep(arrowGroup, "ImageActiveArrow", true)
            .SetActive(true);

    }

    public void Deselected()
    {
        chapterNameText.text = selectChapterItemData.name;

        GameObjectHelper.FindDeep(arrowGroup, "ImageInactiveArrow", true)
            .SetActive(true);
        GameObjectHelper.FindDeep(arrowGroup, "ImageActiveArrow", true)
            .SetActive(false);
    }
}
