/*
 * Shows one battle-log row by copying the item's time and log strings straight into two text
 * fields, with no formatting.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// 戦歴テーブルのCell
/// </summary>
public class BattleLogTableViewCell : TableViewCell<BattleLogItemData>
{
	[SerializeField]
	private Text battleTimeText = null;
	[SerializeField]
	private Text battleLogText = null;

	/// <summary>
	/// Itemの更新
	/// </summary>
	public override void UpdateContent(BattleLogItemData itemData)
	{
		battleTimeText.text = itemData.battleTime;
		battleLogText.text = itemData.battleLog;
	}
}
