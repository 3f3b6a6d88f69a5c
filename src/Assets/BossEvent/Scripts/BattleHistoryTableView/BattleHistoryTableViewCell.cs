/*
 * Fills one battle-history row from a BattleHistoryItemData: the pawn's character icon without
 * book number or rarity, a win or lose marker, and labelled, colored texts for requester, boss,
 * level, participants, damage, contribution and time.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 戦歴テーブルのCell
/// </summary>
public class BattleHistoryTableViewCell : TableViewCell<BattleHistoryItemData>
{
	[SerializeField]
	private CharaIcon charaIcon = null;
	[SerializeField]
	private GameObject winImage = null;
	[SerializeField]
	private GameObject loseImage = null;
	[SerializeField]
	private Text requestPlayerText = null;
	[SerializeField]
	private Text battleBossNameText = null;
	[SerializeField]
	private Text battleBossLevelText = null;
	[SerializeField]
	private Text battleParticipantText = null;
	[SerializeField]
	private Text battleDamageText = null;
	[SerializeField]
	private Text battleContributionText = null;
	[SerializeField]
	private Text battleTimeText = null;

	/// <summary>
	/// Itemの更新
	/// </summary>
	public override void UpdateContent(BattleHistoryItemData itemData)
	{
		// A null item leaves the cell showing whatever it displayed last.
		if (itemData == null) {
			return;
		}
		charaIcon.SetBookInfo (
			new CharaInfo (itemData.pawnId),
			new CharaBookIconInfo {
				useBookNo = false,
				useRarity = false
			}
		);
		// Both markers follow the same flag, so exactly one of them is active.
		winImage.SetActive (itemData.isWin);
		loseImage.SetActive (!itemData.isWin);
		requestPlayerText.text = itemData.requestPlayerName;
		battleBossNameText.text = itemData.battleBossName;
		battleBossLevelText.text = TextUtil.TextPink (itemData.battleBossLevel);
		// The unit suffix is added before coloring, so number and unit are both yellow while the
		// label stays plain.
		battleParticipantText.text = "参戦者：" + TextUtil.TextYellow (itemData.battleParticipant + "人");
		battleDamageText.text = "与えたダメージ：" + TextUtil.TextYellow (itemData.battleDamage);
		battleContributionText.text = "獲得貢献度：" + TextUtil.TextYellow (itemData.battleContribution);
		battleTimeText.text = TextUtil.TextRed (itemData.battleTime);
	}
}
