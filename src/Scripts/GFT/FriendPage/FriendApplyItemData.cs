/*
 * Row data for one friend-request cell, built by FriendApplyTableViewController.LoadApplyData.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
#pragma warning disable 414

public class FriendApplyItemData : ItemDataBase
{	
	public string name;
	public string comment;
	public int rank;
	public long lastVisit;
	public CharaInfo pawn;
    public int level;
}
