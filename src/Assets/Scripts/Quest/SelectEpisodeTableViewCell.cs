/*
 * Episode row whose name turns yellow and whose active arrow shows when its number equals the
 * controller's SelectedDataNo; otherwise it shows the plain name and the inactive arrow. The new
 * and cleared badges follow the row data.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectEpisodeTableViewCell : TableViewCell<SelectEpisodeItemData> {

    [SerializeField]
    private SelectEpisodeTableViewController tableView;

    [SerializeField]
    private Text episodeNameText;
    [SerializeField]
    private GameObject isNewImage;
    [SerializeField]
    private GameObject isClearImage;
    [SerializeField]
    private GameObject arrowGroup;

    private SelectEpisodeItemData selectEpisodeItemData;

    /// <summary>
    /// 表示する要素の更新処理
    /// </summary>
    public override void UpdateContent(SelectEpisodeItemData itemData)
    {
        selectEpisodeItemData = itemData;

        // Without a controller the highlight is not touched, but the badges below are still
        // updated.
        if (tableView != null) {
            if (tableView.SelectedDataNo == itemData.no) {
                Selected();
            } else {
                Deselected();
            }
        }
        isNewImage.SetActive(itemData.isNew);
        isClearImage.SetActive(itemData.isClear);
    }

    public void Selected()
    {
        episodeNameText.text = TextUtil.TextYellow(selectEpisodeItemData.name);

        // Arrow children are found by name under arrowGroup and are always set as opposites.
        GameObjectHelper.FindDeep(arrowGroup, "ImageInactiveArrow", true)
            .SetActive(false);
        GameObjectHelper.FindDeep(arrowGroup, "ImageActiveArrow", true)
            .SetActive(true);

    }

    public void Deselected()
    {
        episodeNameText.text = selectEpisodeItemData.name;

        GameObjectHelper.FindDeep(arrowGroup, "ImageInactiveArrow", true)
            .SetActive(true);
        GameObjectHelper.FindDeep(arrowGroup, "ImageActiveArrow", true)
            .SetActive(false);
    }
}
