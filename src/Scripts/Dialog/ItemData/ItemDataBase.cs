/*
 * Empty common base type for table row data classes such as FriendApplyItemData and
 * FriendListItemData.
 */
using UnityEngine;
#pragma warning disable 414

public class ItemDataBase
{
    public ItemDataBase()
    {
    }
}
