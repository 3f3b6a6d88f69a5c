/*
 * Lists the user's gift coupons and sends a selected one. Start copies
 * DataManager.UserGiftCouponListUpAddResponse.UserGiftList into tableData in the same order. A
 * tapped cell uses its DataIndex to pick the matching gift from that list. It then looks up the
 * sender by code and opens a confirm modal. Confirming sends FriendSendCouponProcedures, closes
 * the modal, and then calls GiftReturn.OnTappedGiftButton. The modal reads
 * UserLookupByCodeResponse, so the lookup has to finish first.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class GiftReturnTableViewController : TableViewController<GiftReturnItemData> {

    [SerializeField] private GiftReturn giftReturn;

    private void LoadData() {
        // Clearing first means a repeat load replaces the rows instead of appending to them.
        tableData.Clear();
        foreach (var userGift in DataManager.UserGiftCouponListUpAddResponse.UserGiftList) {
            GiftReturnItemData cellData = new GiftReturnItemData();
            cellData.imageUrl = userGift.campaign_item.image_url;
            cellData.giftName = userGift.campaign_item.coupon_name;


            // A null expiry becomes 0, which is shown as unlimited (無期限).
            long expiredAt = userGift.coupon.expired_at == null ? 0 : userGift.coupon.expired_at.Value;
            cellData.timeLimit = expiredAt == 0 ? "無期限" : (TimeUtil.ConvertUnixTimeToString(expiredAt) + "まで");

            tableData.Add(cellData);
        }
        // Cells are rebuilt only after every row has been added.
        UpdateContents();
    }

#region Demo Logic

    protected override float CellHeightAtIndex(int index) {
        // Each cell is 8 units taller than the base height, which gives spacing between rows.
        return base.CellHeightAtIndex(index) + 8f;
    }
#endregion

#region Lifecycle
    protected override void Awake() {
        base.Awake();
    }
    protected override void Start() {
        base.Start();
        LoadData();
    }
#endregion

public void OnPressCell(GiftReturnTableViewCell cell) {
        SoundManager.PlaySE(SeNum.UI_TAP);

        // DataIndex matches the list index because LoadData keeps the list order.
        var userGift = DataManager.UserGiftCouponListUpAddResponse.UserGiftList[cell.DataIndex];
        // 相手情報取得
        string friendCode = DataManager.Select_Gift.from_user.code;
        new UserGiftUserLookupByCode(this)
                                               .Add(friendCode)
                                               .Start((List<Message> messageList, bool IsError) => {
            // If the lookup fails, no modal opens and the tap does nothing more.
            if (IsError) {
                return;
            }

            // フレンド送信確認モダールダイアログ
            SendGift(userGift);
        });
    }
    
    private void SendGift(UserBox_UserGift_TableJson userGift) {
        // The modal is declared as null first so the button lambdas can capture it and close it
        // later.
        ModalConfirmGift modal = null;
        modal = ModalConfirmGift.Show(GiftList.ListTabNum.RECEIPT, new ModalConfirmGiftOptions() {
            useAutoClose = false,
            friendName = DataManager.Select_Gift.from_user.name,
            friendRank = DataManager.UserLookupByCodeResponse.result.data.rank,
            pawn = new CharaInfo(DataManager.UserLookupByCodeResponse.result.team_leader),
            giftPoint = userGift.gift_point,
            giftName = userGift.campaign_item.coupon_name,
            canBoost = !DataManager.UserLookupResponse.IsBoostNow,
            negativeButtonDelegate = () => {
                if (modal != null) {
                    modal.CloseTransition(() => { });
                }
            },
            positiveButtonDelegate = () => {
                if (modal != null) {
                    //ここでリクエストする
                    new FriendSendCouponProcedures(this)
                                           .Add(DataManager.Select_Gift.from_user.id.Value, userGift.id.Value)
                                           .Start((List<Message> messageList, bool IsError) => {
                        // If sending fails, the modal stays open.
                        if (IsError) {
                            return;
                        }

                        // Control goes back to the top screen only after the close transition
                        // finishes.
                        modal.CloseTransition(() => {
                            if (giftReturn != null) {
                                giftReturn.OnTappedGiftButton();
                            }
                        });
                    });
                }
            }
        });
    }
}
