/*
 * Row data for one event stage, holding cost, battle count, badges and condition text.
 */
using UnityEngine;

public class SelectEventStageItemData : ItemDataBase
{
    public int no;
    public string name;
    public int vital;
    public int battle;
    public bool isNew;
    public bool isClear;
    public string conditon;

}
