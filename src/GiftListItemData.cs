/*
 * Display fields for one gift list row, prepared by the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftListItemData : ItemDataBase
{
    public string imageUrl;
    public string message;
    public string giftName;
    public string timeLimit;
    public bool isNewGift;
}
