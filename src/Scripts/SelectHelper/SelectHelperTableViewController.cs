/*
 * Lists candidate helpers from DataManager's helper response, friends first and then general
 * users, and turns taps into a selection. helperList keeps the user records in the same order as
 * tableData, so a cell's DataIndex finds its user. A tap stores that user as the helper and opens
 * battle confirm; a long press opens the leader's character details.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

[RequireComponent(typeof(ScrollRect))]
public class SelectHelperTableViewController : TableViewController<SelectHelperItemData>
{
	[SerializeField]
	private SelectHelper selectHelper;

	public void OnPressCell(SelectHelperTableViewCell cell){
		// Stores the chosen user, then finds the navigation canvas by name to move on to battle
		// confirm.
		DataManager.Helper_User = helperList[cell.DataIndex];
		GameObject.Find("CanvasNavigation").GetComponent<Navigation>().OnTappedButtonBattleConfirm();
	}
	
	public void OnLongPressIcon(SelectHelperTableViewCell cell){
		
		if(selectHelper != null){
			DataManager.IsSelectHelperChara = true;
			// The helper's team leader is pushed before SelectHelper navigates to the detail
			// screen.
			DataManager.PushSelectPawn(new CharaInfo (helperList[cell.DataIndex].team_leader));
        	selectHelper.OnTappedCharaIcon();
		}
		GFTLog.D("OnLongPressIcon = " + cell.DataIndex);
	}

	private List<User_User_TableJson> helperList = new List<User_User_TableJson> ();

	private void LoadData()
	{
		tableData.Clear();
		helperList.Clear ();

		var friends = DataManager.UserFindHelperResponse.result.friends;
		// Each list is capped at 30, so there are at most 60 rows. With 45 friends and 10 others,
		// rows 0–29 are friends and rows 30–39 are others.
		var friendsCount = friends.Count > 30 ? 30 : friends.Count;
		for (int i = 0; i < friendsCount; ++i) {
			var user = friends [i];
			tableData.Add(new SelectHelperItemData {
						pawn = new CharaInfo(user.team_leader),
						helperName = user.name,
						helperRank = (int)user.data.rank,
						isFriend = true
				});
			helperList.Add (user);
		}

		var generals = DataManager.UserFindHelperResponse.result.general;						
		var generalsCount = generals.Count > 30 ? 30 : generals.Count;	
		for (int i = 0; i < generalsCount; ++i) {
			var user = generals [i];
			tableData.Add(new SelectHelperItemData {
						pawn = new CharaInfo(user.team_leader),
						helperName = user.name,
						helperRank = (int)user.data.rank,
						isFriend = false
				});
			helperList.Add (user);
		}
		UpdateContents();
	}

    protected override float CellHeightAtIndex(int index)
    {
        return base.CellHeightAtIndex(index) + 8f;
    }

    protected override void Awake()
    {
        base.Awake();
    }
    
    protected override void Start()
    {
        base.Start();
        // Rows are built once, when the component starts.
        LoadData();
    }
}
