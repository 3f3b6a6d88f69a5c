/*
 * Fills one friend-request row. It sets the leader icon with its level instead of a book number,
 * the name, the rank, the comment and the time since last visit. The controller's SelectedTab then
 * decides which button group is visible: the approve/deny group on APPROVAL, the pending group on
 * APPLICATION. A null itemData leaves the cell unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;

using Dorroto.PriveFenClient.Sdk.Model;

#pragma warning disable 414, 649 // MEMO : SerializeField から代入されているため、代入の警告がでてしまう

public class FriendApplyTableViewCell : TableViewCell<FriendApplyItemData>
{
	[SerializeField]
    private FriendApplyTableViewController tableView;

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
    [SerializeField]
    private GameObject aprovalPendingGroup;
    [SerializeField]
    private GameObject pendingGroup;
	
	public override void UpdateContent(FriendApplyItemData itemData)
	{
		if(itemData != null) {
			//キャラアイコン
            charaIcon.SetBookInfo(itemData.pawn, new CharaBookIconInfo() { useBookNo = false, useLevel = true, level = itemData.level});
			//ユーザー名
			nameText.text =  itemData.name;
			//ランク
			rankText.text = TextUtil.TextPink(itemData.rank);
			//コメント
			commentText.text = itemData.comment;
			//最終利用時間
			lastVisitText.text = TextUtil.TextYellow(TimeUtil.SecondsValueBeforeDHMStringFromNow(itemData.lastVisit));
			// タブによって表示を切り替え
			aprovalPendingGroup.SetActive( tableView.SelectedTab == FriendApply.ApplyTabNum.APPROVAL );
			// SelectedTab always holds one of the two tabs, so exactly one of the two groups is
			// visible.
			pendingGroup.SetActive( tableView.SelectedTab == FriendApply.ApplyTabNum.APPLICATION );
		}
	}
}
