/*
 * Data types for a quest level selection modal: details for each level, and options carrying a
 * time string, the level list and an int callback.
 */
using System;
using System.Collections.Generic;

public class QuestLevelInfo
{
    public string level;
    public int    vital;
    public int    battle;
    public string condition;
    public bool   isNew;
    public bool   isClear;
}

public class ModalSelectQuestLevelOptions : ModalBaseOptions
{
    public string                    time;
    public List<QuestLevelInfo>      levelInfo;
    public Action<int>               buttonDelegate;
}
