/*
 * One battle result table row: contribution bonus text and point, present type, item id, clear
 * text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

// 戦闘ボーナスのテーブルビュー用のセル情報
public class ResultBattleItemData : ItemDataBase{
    public int contributionPoint;
    public String contributionBonusString;
    
    public Constants.PresentTypeNum type;
    public int itemId;
    public String clearBonusString;
}
