/*
 * Fills the gift history table for one tab and handles taps on its rows. LoadData clears
 * tableData, turns the DataManager response list cached for the chosen tab into entries tagged
 * with that tab, and calls UpdateContents. Each cell then receives one entry through
 * GiftHistoryTableViewCell.UpdateContent. Only rows in the used tab react to a tap.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

[RequireComponent(typeof(ScrollRect))]
public class GiftHistoryTableViewController : TableViewController<GiftHistoryItemData>
{
    /// <summary>
    /// クーポン利用履歴一覧を読込む
    /// </summary>
    /// <param name="tab">対象のタブ</param>
    public void LoadData(GiftHistory.HistoryTabNum tab)
    {
        // Because the table is cleared first, a tab matching none of the branches leaves an empty
        // table instead of the previous tab's rows.
        tableData.Clear();
        if (tab == GiftHistory.HistoryTabNum.ACQUISITION) {
            LoadGiftData(tab, DataManager.UserGiftCouponHistoryListUpAddedResponse.UserGiftList);
        } else if (tab == GiftHistory.HistoryTabNum.SENT) {
            LoadGiftData(tab, DataManager.UserGiftCouponHistoryListUpSentResponse.UserGiftList);
        } else if (tab == GiftHistory.HistoryTabNum.USED) {
            LoadGiftData(tab, DataManager.UserGiftCouponHistoryListUpUsedResponse.UserGiftList);
        }
        UpdateContents();
    }

    private void LoadGiftData(GiftHistory.HistoryTabNum tab, List<UserBox_UserGift_TableJson> list)
    {
        // The response list's order is kept. Every entry carries the same tab value, which the
        // cell uses to choose its sub-object.
        list.ForEach(c => {
            var itemData = new GiftHistoryItemData();
            itemData.historyType = tab;
            itemData.userGift = c;
            tableData.Add(itemData);
        });
    }

    protected override float CellHeightAtIndex(int index)
    {
        // Adds 8 to each row's base height; for example, a base of 100 gives 108.
        return base.CellHeightAtIndex(index) + 8f;
    }

    /// <summary>
    /// Awake処理。
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Start処理。
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Cellがタップされた時。
    /// </summary>
    /// <param name="cell">タップされたセル。</param>
    public void OnPressCell(GiftHistoryTableViewCell cell)
    {
        if (cell.itemData.historyType == GiftHistory.HistoryTabNum.USED) {
            SoundManager.PlaySE(SeNum.UI_TAP);
            // display_type is looked up in CouponTypeDictonary, and a key missing from it makes
            // the indexer throw. One coupon type opens a modal with the code, name and expiry; any
            // other type opens coupon_key as a URL.
            if (Constants.CouponTypeDictonary[cell.itemData.userGift.coupon.display_type] == Constants.CouponTypeNum.AMAZON) {
                ModalUseGiftCodeAmazonOptions options = new ModalUseGiftCodeAmazonOptions();
                UserBox_UserGift_TableJson userGift = cell.itemData.userGift;
                options.giftCode = userGift.coupon.coupon_code;
                options.giftTitle = userGift.coupon.coupon_name;
                // An expired_at.Value of 0 shows 無期限 (no limit). Any other value is formatted as a
                // date followed by まで (until).
                options.limitDateTime = (userGift.expired_at.Value == 0) ? "無期限" : TimeUtil.ConvertUnixTimeToString(userGift.expired_at) + "まで";
                ModalUseGiftCodeAmazon.Show(options);
            } else {
                Application.OpenURL(cell.itemData.userGift.coupon.coupon_key);
            }
        }
    }
}
