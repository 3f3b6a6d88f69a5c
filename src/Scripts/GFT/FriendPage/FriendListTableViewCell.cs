/*
 * Fills one friend row. The release button shows only in LIST mode, and the gift button shows in
 * every other mode. The leader icon is drawn without a favorite mark, followed by the name, rank,
 * comment and time since last visit. The buttons are updated even when itemData is null; the text
 * and icon are then left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

using Dorroto.PriveFenClient.Sdk.Model;

#pragma warning disable 414, 649 // MEMO : SerializeField から代入されているため、代入の警告がでてしまう
public class FriendListTableViewCell : TableViewCell<FriendListItemData>
{
    [SerializeField]
    private CharaIcon charaIcon;
    [SerializeField]
    private UnityEngine.UI.Text nameText;
    [SerializeField]
    private UnityEngine.UI.Text rankText;
    [SerializeField]
    private UnityEngine.UI.Text commentText;
    [SerializeField]
    private UnityEngine.UI.Text lastVisitText;
	
	public override void UpdateContent(FriendListItemData itemData)
    {
		GameObject releaceButton = GameObjectHelper.FindDeep(gameObject, "ButtonRelease");
		releaceButton.SetActive(DataManager.FriendListType == Constants.FriendListNum.LIST);
		GameObject giftButton = GameObjectHelper.FindDeep(gameObject, "ButtonGift");
		giftButton.SetActive(DataManager.FriendListType != Constants.FriendListNum.LIST);
		if(itemData != null) {
			//キャラアイコン
			charaIcon.SetInfo(itemData.pawn, new CharaIconInfo() { useFavorite = false });
			//ユーザー名
			nameText.text =  itemData.name;
			//ランク
			rankText.text = TextUtil.TextPink(itemData.rank);
			//コメント
			commentText.text = itemData.comment;
			//最終利用時間
			lastVisitText.text = TextUtil.TextYellow(TimeUtil.SecondsValueBeforeDHMStringFromNow( itemData.lastVisit));
		}
	}
}
