/*
 * Holds one list of CharaInfo entries, which stays null until assigned.
 */
using System.Collections.Generic;

public class CharaBookItemData
{
    public List<CharaInfo> charaBookInfoList;
}
