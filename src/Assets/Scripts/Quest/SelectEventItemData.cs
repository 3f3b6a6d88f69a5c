/*
 * Row data for one event: episode number and banner image URL.
 */
using UnityEngine;

public class SelectEventItemData : ItemDataBase
{
    public int no;
    public string bannerUrl;
}
