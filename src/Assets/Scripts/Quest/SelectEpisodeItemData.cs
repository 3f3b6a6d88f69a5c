/*
 * Row data for one episode: number, name, and new and cleared flags.
 */
using UnityEngine;

public class SelectEpisodeItemData : ItemDataBase
{
    public int no;
    public string name;
    public bool isNew;
    public bool isClear;
}
