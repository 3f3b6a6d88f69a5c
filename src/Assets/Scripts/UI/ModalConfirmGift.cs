/*
 * Confirms sending or returning a gift to a friend. Show picks the title and button wording from
 * the tab and opens the prefab. UpdateContent shows the chara, the friend's name and rank, the
 * gift point and name, and the boost marker. The open transition then starts one frame later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalConfirmGiftOptions : ModalBaseOptions
{
	public CharaInfo pawn;
	public int? friendRank;
	public string friendName;
	public string giftName;
	public int? giftPoint;
	public bool canBoost;
}


public class ModalConfirmGift : ModalBase
{
	[SerializeField] Text giftNameText;
	[SerializeField] CharaIcon charaIcon;
	[SerializeField] Text friendNameText;
	[SerializeField] Text friendRankText;
	[SerializeField] Text giftPointText;
	[SerializeField] private GameObject boostObject;


	// --------

	public static ModalConfirmGift Show(GiftList.ListTabNum type, ModalConfirmGiftOptions options = null)
	{
		// A null options is replaced so the button title can be set. The send wording is the
		// default, and the RECEIPT tab switches both title and button to the return wording.
		options = options ?? new ModalConfirmGiftOptions();
		options.positiveButtonTitle = "贈る";
		string titleText = "ギフトを贈る";
		if (type == GiftList.ListTabNum.RECEIPT) {
			options.positiveButtonTitle = "お返しする";
			titleText = "ギフトをお返し";
		}
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmGift", titleText, null,
		                                               options);
		
		var modal_view = (ModalConfirmGift)base_modal_view;
		modal_view.UpdateContent(options);
		
		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});
		
		return modal_view;
	}

	
	public void UpdateContent(ModalConfirmGiftOptions options = null)
	{
		// Nullable fields are applied only when set. canBoost is a plain bool, so it always sets
		// the boost object's visibility, and false hides it.
		if (options != null) {
			if (options.pawn != null) {
				charaIcon.SetInfo(options.pawn, new CharaIconInfo { useFavorite = false });
			}
			if (options.friendName != null) {
				friendNameText.text = options.friendName;
			}
			if (options.friendRank != null) {
				friendRankText.text = TextUtil.TextPink(options.friendRank);
			}
			if (options.giftPoint != null) {
				giftPointText.text = TextUtil.TextBlue(options.giftPoint);
			}
			if (options.giftName != null) {
				// The gift name in yellow is followed by the send question on a new line.
				giftNameText.text = TextUtil.TextYellow(options.giftName) + "を\n贈ってもよろしいですか？";
			}
			boostObject.SetActive(options.canBoost);
		}
	}
}
