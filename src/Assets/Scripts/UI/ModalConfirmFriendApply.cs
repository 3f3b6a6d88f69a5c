/*
 * Shows a found player's icon, name, rank, comment and last visit so a friend request can be
 * confirmed. Show opens the prefab under a fixed title, and UpdateContent copies the options into
 * the texts. The open transition then starts one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
public class ModalConfirmFriendApplyOptions : ModalBaseOptions 
{
	public string playerName;
	public int playerRank;
	public string playerComment;
	public string playerLastVisit;
	public CharaInfo pawn;
}


public class ModalConfirmFriendApply : ModalBase 
{
	[SerializeField] CharaIcon charaIcon;
	[SerializeField] Text playerNameText;
	[SerializeField] Text playerRankText;
	[SerializeField] Text playerCommentText;
	[SerializeField] Text playerLastVisitText;

	// --------

	public static ModalConfirmFriendApply Show(ModalConfirmFriendApplyOptions options = null)
	{
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmFriendApply", "フレンド検索", null,
	                                                    options);
		
		var modal_view = (ModalConfirmFriendApply)base_modal_view;
		modal_view.UpdateContent(options);

		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});

		return modal_view;
	}
	
	public void UpdateContent(ModalConfirmFriendApplyOptions options = null)
	{
		// The pawn and each string are applied only when non-null, so missing values keep the
		// prefab's text. Rank is a plain int and is always written in pink.
		if (options != null) {
			if (options.pawn != null) {
				charaIcon.SetInfo(options.pawn, new CharaIconInfo { useFavorite = false });
			}
			if (options.playerName != null) {
				playerNameText.text = options.playerName;
			}
			if (options.playerComment != null) {
				playerCommentText.text = options.playerComment;
			}
			if (options.playerLastVisit != null) {
				playerLastVisitText.text = TextUtil.TextYellow(options.playerLastVisit);
			}
			playerRankText.text = TextUtil.TextPink(options.playerRank);
		}
	}
}
