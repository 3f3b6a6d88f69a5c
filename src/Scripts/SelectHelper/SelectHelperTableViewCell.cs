/*
 * Renders one helper row with the leader's icon, the friend mark, the helper's name and rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectHelperTableViewCell : TableViewCell<SelectHelperItemData>
{
	/// <summary>
	/// キャラアイコン
	/// </summary>
	[SerializeField]
	private CharaIcon charaIcon;

	/// <summary>
	/// 身内マーク
	/// </summary>
	[SerializeField]
	private Image friendImage;

	/// <summary>
	/// 助っ人の名前
	/// </summary>
	[SerializeField]
	private Text helperNameText;

	/// <summary>
	/// 助っ人のランク
	/// </summary>
	[SerializeField]
	private Text helperRankText;

    /// <summary>
    /// 助っ人によるボーナス
    /// </summary>
    [SerializeField]
    private Text helperRewardText;
    
	public override void UpdateContent(SelectHelperItemData itemData)
	{
		if (itemData != null)
		{	
			// The icon is shown without rarity or favorite markers.
			charaIcon.SetInfo(itemData.pawn,new CharaIconInfo {
					useRarity = false,
					useFavorite = false
			});
			// Set on every update, both on and off, so the mark follows the row's data.
			friendImage.gameObject.SetActive(itemData.isFriend);
			helperNameText.text = itemData.helperName;
			helperRankText.text = TextUtil.TextPink(itemData.helperRank);
		}
	}
}
