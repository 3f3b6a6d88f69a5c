/*
 * Fills one battle-result row from a ResultBattleItemData and leaves the cell untouched when that
 * data is null. The contribution line and its window image are hidden when there is no
 * contribution bonus string. A clear reward shows either a character icon or an item icon, chosen
 * by the item type, beside its labelled text.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class ResultBattleTableViewCell : TableViewCell<ResultBattleItemData>
{
	[SerializeField]
	private Text contributionText;
	[SerializeField]
	private Text contributionBonusText;
	[SerializeField]
	private GameObject charaIconObject;
	[SerializeField]
	private GameObject itemIconObject;
	[SerializeField]
	private Text clearBonusText;

	public override void UpdateContent (ResultBattleItemData itemData)
	{
		if (itemData != null)
		{
			// The point total is written without its bonus string, which goes in a separate
			// blue-styled text.
			if (itemData.contributionBonusString != null)
			{
				contributionText.text = ArchivedContributionString(itemData.contributionPoint);
				contributionBonusText.text = TextUtil.TextBlue(itemData.contributionBonusString);
			}
			else
			{
				contributionText.gameObject.SetActive(false);
				GameObjectHelper.FindGameObject(base.gameObject, "ImageWindow").GetComponent<Image>().gameObject.SetActive(false);
			}

			if (itemData.clearBonusString != null)
			{
				// Only the character-card type uses the CharaIcon component; every other type goes
				// to the item image, with the type passed along to pick the icon.
				if (itemData.type == Constants.RESULT_CELL_CHARA_CARD)
				{
					charaIconObject.SetActive(true);
					itemIconObject.SetActive(false);
					CharaIcon charaIconScript = charaIconObject.GetComponent<CharaIcon>();
    				ComUtil.SetCharaIcon(charaIconScript, itemData.itemId);
				}
				else
				{
					charaIconObject.SetActive(false);
					itemIconObject.SetActive(true);
					Image itemIcon = GameObjectHelper.FindGameObject(itemIconObject, "ImageItem").GetComponent<Image>();
					ComUtil.SetItemIcon(itemIcon, itemData.type, itemData.itemId);
				}
				clearBonusText.gameObject.SetActive(true);
				clearBonusText.text = "討伐報酬：" + TextUtil.TextBlue(itemData.clearBonusString);
			}
			else
			{
				// With no clear bonus, both icons and the reward text are hidden.
				charaIconObject.SetActive(false);
				itemIconObject.SetActive(false);
				clearBonusText.gameObject.SetActive(false);
			}
		}
	}

	private string ArchivedContributionString(int contribution)
	{
		// For 1500 this embeds "1500pt", styled by TextYellow, between the fixed label parts.
		return "累計貢献度" + TextUtil.TextYellow(contribution.ToString() + "pt") + "達成!";
	}
}
