/*
 * Event stage row that shows the new and cleared badges, the stage cost in yellow and the battle
 * count in pink. A condition block appears only when the condition text is not null or empty. The
 * name turns yellow when the row's number equals the controller's SelectedDataNo.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectEventStageTableViewCell : TableViewCell<SelectEventStageItemData> {

    [SerializeField]
    private SelectEventStageTableViewController tableView;

    [SerializeField]
    private Text stageNameText;
    [SerializeField]
    private Text stageVitalText;
    [SerializeField]
    private Text battleNumText;
    [SerializeField]
    private GameObject isNewImage;
    [SerializeField]
    private GameObject isClearImage;
    [SerializeField]
    private GameObject conditionObject;

    private SelectEventStageItemData selectStageItemData;

    /// <summary>
    /// 表示する要素の更新処理
    /// </summary>
    public override void UpdateContent(SelectEventStageItemData itemData)
    {
        selectStageItemData = itemData;

        // Without a controller the name text is not set here, but the other fields below still
        // are.
        if (tableView != null) {
            if (tableView.SelectedDataNo == itemData.no) {
                Selected();
            } else {
                Deselected();
            }
        }
        isNewImage.SetActive(itemData.isNew);
        isClearImage.SetActive(itemData.isClear);
        stageVitalText.text = "消費体力：" + TextUtil.TextYellow(itemData.vital);
        battleNumText.text = "バトル数：" + TextUtil.TextPink(itemData.battle);

        // 勝利条件が存在しなかったら表示を消しておいて欲しい
        if (string.IsNullOrEmpty(itemData.conditon)) {
            conditionObject.SetActive(false);
        } else {
            conditionObject.SetActive(true);
            // The condition text is found by name under conditionObject on each update.
            GameObjectHelper.FindDeep(conditionObject, "TextCondition", false)
                            .GetComponent<Text>()
                            .text = TextUtil.TextYellow("条件：" + itemData.conditon);
        }
    }

    /// <summary>
    /// Only the name color changes; stage rows have no arrow images.
    /// </summary>
    public void Selected()
    {
        stageNameText.text = TextUtil.TextYellow(selectStageItemData.name);
    }

    public void Deselected()
    {
        stageNameText.text = selectStageItemData.name;
    }
}
