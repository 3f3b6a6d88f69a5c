/*
 * Maps BGM file names to their BgmNum values, so a file name can be turned into a track to play.
 */
using System.Collections.Generic;

public class SoundConstants
{
    public static Dictionary<string, BgmNum> bgmNumDictionary = new Dictionary<string, BgmNum>
    {
        {"BGM01.ogg", BgmNum.TITLE},
        {"BGM02.ogg", BgmNum.HOME},
        {"BGM03.ogg", BgmNum.QUEST},
        {"BGM04.ogg", BgmNum.QUEST_BOSS},
        {"BGM05.ogg", BgmNum.MULTI},
        {"BGM06.ogg", BgmNum.MULTI_BOSS}
    };
}
