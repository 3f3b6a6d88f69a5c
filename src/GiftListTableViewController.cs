/*
 * Builds gift list rows for one tab from DataManager's cached response and forwards row taps to
 * the GiftList screen. LoadData clears tableData, converts each user gift into display strings,
 * then calls UpdateContents. Row positions therefore match indices in the response list, and
 * GiftList.OnTappedDetailButton relies on that.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

[RequireComponent(typeof(ScrollRect))]
public class GiftListTableViewController : TableViewController<GiftListItemData>
{
    /// <summary>
    /// ギフトリスト画面のクラス
    /// </summary>
    [SerializeField]
    private GiftList giftList;

    /// <summary>
    /// ギフト一覧を読込む
    /// </summary>
    /// <param name="tab">対象のタブ</param>
    public void LoadData(GiftList.ListTabNum tab)
    {
        tableData.Clear();
        if (tab == GiftList.ListTabNum.ACQUISITION) {
            LoadGiftData(tab, DataManager.UserGiftCouponListUpAddResponse.UserGiftList);
        } else if (tab == GiftList.ListTabNum.RECEIPT) {
            LoadGiftData(tab, DataManager.UserGiftCouponListUpReceiveResponse.UserGiftList);
        }
        UpdateContents();
    }

    private void LoadGiftData(GiftList.ListTabNum tab, List<UserBox_UserGift_TableJson> userGiftList)
    {
        foreach (var c in userGiftList) {
            // ギフトセルの作成
            var itemData = new GiftListItemData();
            // Only received gifts can be NEW; acquired gifts never show the mark.
            bool IsNewGift = false;
            if (tab == GiftList.ListTabNum.RECEIPT) {
                // NEWマークの判定
                IsNewGift = (c.read_at == null || c.read_at == 0);
            }
            itemData.imageUrl = c.campaign_item.image_url;
            itemData.message = c.message;
            itemData.giftName = c.campaign_item.coupon_name;
            itemData.isNewGift = IsNewGift;
            // A null coupon expired_at is treated as 0, which shows 無期限 (no limit). Any non-zero
            // value becomes a formatted date followed by まで (until).
            long timelimitNumber = (c.coupon.expired_at == null) ? 0 : c.coupon.expired_at.Value;
            itemData.timeLimit = (timelimitNumber == 0) ? "無期限" : TimeUtil.ConvertUnixTimeToString(timelimitNumber) + "まで";
            tableData.Add(itemData);
        }
    }

    protected override float CellHeightAtIndex(int index)
    {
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
    public void OnPressCell(GiftListTableViewCell cell)
    {
        if (giftList != null) {
            // Does nothing when the serialized giftList reference is not set.
            giftList.OnTappedDetailButton(cell.DataIndex);
        }
    }
}
