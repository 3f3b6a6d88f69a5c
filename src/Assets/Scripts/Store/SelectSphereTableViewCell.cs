/*
 * Draws one row of up to two sphere icons and sends taps back to the table controller.
 * UpdateContent shows both slots and gives each sphere its icon along with the character it is
 * equipped to. It then hides any unused slot and keeps the row so OnClickedSphere can map a column
 * to its sphere.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;

public class SelectSphereTableViewCell : TableViewCell<SelectSphereItemData>
{
    [SerializeField]
	private SelectSphereTableViewController tableView;
	private SelectSphereItemData selectSphereItemData;

    //１行のスフィアの数
    private static readonly int MAX_ROW_NUM = 2;

    public override void UpdateContent(SelectSphereItemData itemData){

        // Both slots are shown again before filling, so a slot hidden for a one-sphere row
        // returns.
        for(int i=0; i<MAX_ROW_NUM; i++){
			spheres[i].FindDeep("SphereIcon").SetActive(true);
		}

		int index = 0;
		foreach(var item in itemData.selectSphereInfoList){
			var option = new SphereIconInfo();

			// The icon receives the character that DataManager reports this sphere is equipped to.
			option.pawn = DataManager.CheckSphereEquipedCharaWithSphere(item);
			
			spheres[index].FindDeep("SphereIcon").GetComponent<SphereIcon>().SetInfo(item, option);
			index++;
		}
		
        // A final row with a single sphere hides the second slot.
        for(int i=index; i < MAX_ROW_NUM; i++){
			spheres[i].FindDeep("SphereIcon").SetActive(false);
		}
		
        this.selectSphereItemData = itemData;
    }

    [SerializeField]
	private List<GameObject> spheres;

    //スフィアがタップされた
	public void OnClickedSphere(int column){
		if(tableView != null){
			// column indexes the row stored by the last UpdateContent.
			tableView.OnPressCell(selectSphereItemData.selectSphereInfoList[column]);
		}
	}
}
