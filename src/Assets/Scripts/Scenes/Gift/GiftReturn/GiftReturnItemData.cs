/*
 * Display data for one gift-return row: image URL, coupon name and expiry text.
 */
using UnityEngine;

public class GiftReturnItemData : ItemDataBase {

    public string imageUrl;
    public string giftName;
    public string timeLimit;

    public GiftReturnItemData() {
    }
}
