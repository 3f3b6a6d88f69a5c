/*
 * Row data for one friend cell; lastVisit holds the sign-in time, or else the account creation
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using Dorroto.PriveFenClient.Sdk.Model;

#pragma warning disable 414
public class FriendListItemData : ItemDataBase
{	
	public string name;
	public int rank;
	public string comment;
	public long lastVisit;
	public CharaInfo pawn;
}
