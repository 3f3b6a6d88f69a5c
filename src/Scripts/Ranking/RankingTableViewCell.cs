/*
 * Renders one ranking row: the leader's icon with level, a rank / points line built like the
 * ranking screen's header, and the player's rank and name.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class RankingTableViewCell : TableViewCell<RankingItemData>
{
	[SerializeField]
	private CharaIcon charaIcon;

	/// <summary>
	/// プレイヤー名
	/// </summary>
	[SerializeField]
	private Text playerNameText;

	/// <summary>
	/// ランキング
	/// </summary>
	[SerializeField]
	private Text playerRankingText;

	/// <summary>
	/// ランク
	/// </summary>
	[SerializeField]
	private Text playerRankText;

	public override void UpdateContent(RankingItemData itemData)
	{
		// A null item leaves the cell's previous content in place.
		if (itemData != null)
		{	
			charaIcon.SetBookInfo(itemData.pawn,new CharaBookIconInfo {
					useLevel = true,
					level = itemData.playerLevel
			});
			// Builds the same two-part rank / points string as Ranking.OnClickRankingTab, from
			// this row's values and cap.
			var rankingValueText = TextUtil.TextPink(ComUtil.MakeRankingText(itemData.playerRanking, itemData.rankingMax));
        	var contributionText = TextUtil.TextYellow(ComUtil.ClampMin(itemData.playerContribution, 0) + "pt");
			this.playerRankingText.text = string.Format("{0} / {1}", rankingValueText, contributionText);
			this.playerRankText.text = TextUtil.TextPink(itemData.playerRank);
			this.playerNameText.text = itemData.playerName;
		}
	}
}
