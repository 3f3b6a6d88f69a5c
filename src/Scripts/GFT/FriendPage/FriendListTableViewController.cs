/*
 * Fills the friend table for the current FriendListType. BP mode uses the BP friend list, and LIST
 * and GIFT modes use the full friend list. OnPressCell does a different action for each mode: LIST
 * confirms and removes the friend, GIFT confirms and sends the selected gift, and BP sends BP
 * directly. Each action finds the friend through the cell's DataIndex in the same list the rows
 * were built from, so row order and list order must stay in step. The confirm modals use
 * useAutoClose false, so their delegates close them. A successful server call reloads the table or
 * moves on to the next screen; an error return leaves the modal and table as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;

[RequireComponent(typeof(ScrollRect))]
public class FriendListTableViewController : TableViewController<FriendListItemData>
{
    [SerializeField]
    private FriendList friendList;

    /// <summary>
    /// InitDisplay runs first, so the header and buttons match the mode before the rows change.
    /// </summary>
    public void LoadData()
    {
        if (friendList != null) {
            friendList.InitDisplay();
        }

        tableData.Clear();
        // GIFT and LIST modes share the full friend list; only BP mode has its own list.
        List<User_Box_Friend_TableJson> friends = null;
        if (DataManager.FriendListType == Constants.FriendListNum.BP) {
            friends = DataManager.FriendFindBPFriendResponse.FriendList;
        }
        else {
            friends = DataManager.FriendFindByUserResponse.FriendList;
        }

        // Unlike the request table, there is no row cap, so every friend in the list gets a row.
        foreach (User_Box_Friend_TableJson friend in friends) {
            // Uses signed_at when present, otherwise created_at.
            long lastVisit = (long)friend.user_data.created_at;
            if (friend.user_data.signed_at != null) {
                lastVisit = (long)friend.user_data.signed_at;
            }

			FriendListItemData itemData = new FriendListItemData{
                name = friend.user_data.name,
                rank = (int)friend.user_data.data.rank,
                comment = friend.user_data.data.comment,
                lastVisit = lastVisit,
                pawn = new CharaInfo(friend.user_data.team_leader)
			};
			tableData.Add(itemData);
		}

		UpdateContents();
		// After the rows are rebuilt, the scroll position is reset to the start.
		ResetPosition();
	}

    protected override float CellHeightAtIndex(int index)
    {
        // Adds the same fixed 8 to each row height as the request table does.
        return base.CellHeightAtIndex(index) + 8f;
    }
    protected override void Awake()
    {
        base.Awake();
    }
    protected override void Start()
    {
        base.Start();
    }

    public void OnPressCell(FriendListTableViewCell cell)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        // No default branch: any other mode only plays the tap sound.
        switch (DataManager.FriendListType)
        {
            case Constants.FriendListNum.LIST:
                RemoveFriend(cell);
                break;
            case Constants.FriendListNum.GIFT:
                // In GIFT mode a user lookup runs first. If it ends by showing a dialog
                // (IsShowDialog), the gift confirmation is not opened.
                new Procedures(this, true).DorrotoGiftUserLookupRequest(m => {
                        if (m.IsShowDialog) {
                            return;
                        }
                        SendGift(cell);
                    });
                
                break;
            case Constants.FriendListNum.BP:
                SendBP(cell);
                break;
        }
    }

    private void RemoveFriend(FriendListTableViewCell cell)
    {
        // Reached only in LIST mode, whose rows come from this same full friend list, so DataIndex
        // matches.
        User_User_TableJson user = DataManager.FriendFindByUserResponse.FriendList[cell.DataIndex].user_data;
        // Declared before assignment so the delegates can capture the variable and close the modal
        // that Show returns.
        ModalCommon modal = null;
        modal = ModalCommon.ShowConfirmFriendRelease(user.name, new ModalCommonOptions() {
            useAutoClose = false,
            negativeButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(() => { });
                }
            },
            positiveButtonDelegate = () => {
                // フレンド強制解除
                new RemoveFriendProcedures(this)
                    .AddUserId((int)user.id)
                    .Start((messageList, IsError) => {
                        // On error the confirm modal stays open, because auto-close is off.
                        if (IsError) {
                            return;
                        }
                        if (modal != null) {
                            modal.CloseTransition(() => {
                                // The completion modal opens only after the confirm modal has
                                // finished closing.
                                CompleteFriendRelease();
                            });
                        }
                    });
            }
        });
    }

    private void CompleteFriendRelease()
    {
        // 一覧再表示
        ModalCommon modal = null;
        modal = ModalCommon.ShowCompleteFriendRelease(new ModalCommonOptions() {
            useAutoClose = false,
            closeButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(() => {
                        // The list is reloaded only after the completion modal closes, so the
                        // removed friend disappears at that point.
                        LoadData();
                    });
                }
            }
        });
    }

    private void SendGift(FriendListTableViewCell cell)
    {
        // GIFT mode rows also come from the full friend list, so DataIndex matches.
        User_Box_Friend_TableJson friend = DataManager.FriendFindByUserResponse.FriendList[cell.DataIndex];
        ModalConfirmGift modal = null;
        modal = ModalConfirmGift.Show(GiftList.ListTabNum.ACQUISITION, new ModalConfirmGiftOptions {
            useAutoClose = false,
            friendName = friend.user_data.name,
            friendRank = (int)friend.user_data.data.rank,
            pawn = new CharaInfo(friend.user_data.team_leader),
            giftPoint = DataManager.Select_Gift.gift_point,
            giftName = DataManager.Select_Gift.campaign_item.coupon_name,
            canBoost = !DataManager.UserLookupResponse.IsBoostNow,
            negativeButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(() => { });
                }
            },
            positiveButtonDelegate = () => {
                if (modal != null) {
                    // フレンドへ送る
                    new FriendSendCouponProcedures(this)
                        .Add((int)friend.user_data.id, (int)DataManager.Select_Gift.id)
                        .Start((messageList, IsError) => {
                            if (IsError) {
                                return;
                            }
                            // On success the modal closes, and then FriendList refreshes the
                            // player status and moves to the gift result screen.
                            modal.CloseTransition(() => {
                                if (friendList != null) {
                                    friendList.OnTappedGiftButton();
                                }
                            });
                        });
                }
            }
        });
    }

    private void SendBP(FriendListTableViewCell cell)
    {
        // BP mode rows come from the BP friend list, so DataIndex matches.
        User_User_TableJson user = DataManager.FriendFindBPFriendResponse.FriendList[cell.DataIndex].user_data;

        // フレンドへ送る
        new FriendSendBPByUserProcedures(this)
            .Add((int)user.id)
            .Start((messageList, IsError) => {
                if (IsError) {
                    return;
                }
                // Reloading after a successful send rebuilds the BP list and its counts from
                // DataManager.
                LoadData();
            });
    }

    public void OnLongPressIcon(FriendListTableViewCell cell)
    {
        if (friendList != null) {
            // Uses the same list choice as LoadData, so DataIndex points at the row the user
            // pressed.
            List<User_Box_Friend_TableJson> friends = null;
            if (DataManager.FriendListType == Constants.FriendListNum.BP) {
                friends = DataManager.FriendFindBPFriendResponse.FriendList;
            }
            else {
                friends = DataManager.FriendFindByUserResponse.FriendList;
            }

            // Stores the helper selection (flag, row index and leader pawn) on DataManager before
            // navigating, so the character detail screen can read it.
            DataManager.IsSelectHelperChara = true;
            DataManager.SelectFriendIndex = cell.DataIndex;

            CharaInfo info = new CharaInfo(friends[cell.DataIndex].user_data.team_leader);
            DataManager.PushSelectPawn(info);
            // 編成情報の画面遷移
            friendList.OnTappedCharaIcon();
        }
        // The log call runs even when friendList is null and nothing else happens.
        GFTLog.D("OnLongPressIcon = " + cell.DataIndex, true);
    }
}
