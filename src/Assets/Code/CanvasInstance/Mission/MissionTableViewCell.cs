/*
 * MissionItemData holds one row, filled by MissionTableViewController.LoadData.
 * MissionTableViewCell.UpdateContent writes a row into the cell's texts and achieved/not-achieved
 * objects, and builds the reward label from the type, amount and item id of the first gift entry.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class MissionItemData : ItemDataBase
{
    public int missionId;
    public string description;
    public bool isComplete;
    public bool isAccept;
    public int? progressValue;
    public int? goalValue;
    public string type;
    public int amount;
    public int? itemId;     // charaまたはsphereをご褒美とする場合に、交換するCharaID/SphereIDが入ってくる
}

public class MissionTableViewCell : TableViewCell<MissionItemData>
{
	#region Serialize
	// 説明文
	[SerializeField]
	Text descriptionText;

	// ご褒美内容
	[SerializeField]
	Text rewardText;

    // 進捗
    [SerializeField]
    private Text progressValueText;
    [SerializeField]
    private Text goalValueText;

    // 未達成
    [SerializeField]
    private GameObject notAchievedObject;
    // 達成済み
    [SerializeField]
    private GameObject achievedObject;
    #endregion Serialize

    /// <summary>
    /// A null description leaves the previous text in place. Progress texts are written only while
    /// the mission is incomplete, so they are not touched for a completed one.
    /// </summary>
    public override void UpdateContent(MissionItemData itemData)
	{
        // 説明文
        if (itemData.description != null)
            descriptionText.text = itemData.description;
        
		notAchievedObject.SetActive(!itemData.isComplete);
		achievedObject.SetActive(itemData.isComplete);

        if (!itemData.isComplete)
        {
            // Progress needs both numbers; if either is null both texts are cleared rather than
            // shown half-filled.
            if (itemData.progressValue != null && itemData.goalValue != null)
            {
                progressValueText.text = TextUtil.TextGreen(itemData.progressValue);
                goalValueText.text = TextUtil.TextGreen("/ " + itemData.goalValue);
            }
            else
            {
                progressValueText.text = string.Empty;
                goalValueText.text = string.Empty;
            }
        }

		rewardText.text = TextUtil.TextBlue(MakeRewardString(itemData.type, itemData.amount, itemData.itemId));
	}

    /// <summary>
    /// Turns a reward type into its label, looking up pawn and sphere names by itemId. Example:
    /// ("crystal", 5) gives "クリスタル5個". An unrecognised type gives an empty string.
    /// </summary>
    string MakeRewardString(string type, int amount, int? itemId = null)
    {
        // gold
        if (type == "gold")
        {
            return string.Format("{0}ゴールド", amount);
        }
        // crystal
        else if (type == "crystal")
        {
            return string.Format("クリスタル{0}個", amount);
        }
        // pawn
        else if (type == "pawn")
        {
            return string.Format("{0} {1}体", DataManager.PawnGetAllResponse.PawnName(itemId), amount);
        }
        // sphere
        else if (type == "sphere")
        {
            return string.Format("{0} {1}個", DataManager.SphereAllResponse.SphereName(itemId), amount);
        }
        // coupon
        else if (type == "coupon")
        {
            return string.Format("{0}枚", amount);
        }

        return string.Empty;
    }
}
