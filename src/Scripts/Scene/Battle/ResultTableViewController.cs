/*
 * Carries one result row's display data: cumulative experience thresholds, level and limit (tenths
 * of a percent) before and after, the gain, display flags and the owning table controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using StansAssets.Animation;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

public class ResultItemData : ItemDataBase
{
    public bool anim;
    public bool after;
    public List<int> matrixExperience = new List<int>();
    public CharaInfo charaInfo;
    public int maxLevel = 99;
    public int fromLevel;
    public int toLevel;
    public int fromLimit;
    public int toLimit;
    public int totalExperience;
    public int experience;
    public ResultTableViewController tableViewController;
}
