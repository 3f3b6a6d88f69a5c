/*
 * Row data for one chapter in the chapter list: number and name.
 */
using UnityEngine;

public class SelectChapterItemData : ItemDataBase
{
    public int no;
    public string name;
}
