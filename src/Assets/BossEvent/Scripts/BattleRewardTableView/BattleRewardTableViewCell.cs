/*
 * Fills one reward row from a BattleRewardItemData, showing the acquired image only when the item
 * is flagged acquired.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ボス討伐報酬一覧テーブルのCell
/// </summary>
public class BattleRewardTableViewCell : TableViewCell<BattleRewardItemData>
{
	[SerializeField]
	private Image acuiredImage = null;
	[SerializeField]
	private Text battleLevelText = null;
	[SerializeField]
	private Text battleLevel2Text = null;
	[SerializeField]
	private Text battleRewardInfoText = null;

	/// <summary>
	/// Itemの更新
	/// </summary>
	public override void UpdateContent(BattleRewardItemData itemData)
	{
		// A null item leaves the row's previous contents in place.
		if (itemData == null) {
			return;
		}
		battleLevelText.text = itemData.battleLevel;
		battleLevel2Text.text = itemData.battleLevel2;
		battleRewardInfoText.text = itemData.battleRewardInfo;
		acuiredImage.gameObject.SetActive(itemData.isAcquired);
	}
}
