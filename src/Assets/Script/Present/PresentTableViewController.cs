/*
 * Turns the present list's display entries into PresentItemData, using 0 for missing item ids and
 * amounts, and lays out the cells. A cell tap becomes that entry's id, found by the cell's
 * DataIndex, and goes to the Present screen.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.ScrollRect))]
public class PresentTableViewController : TableViewController<PresentItemData>
{
	[SerializeField]
	private Present present;

	public void LoadData()
	{
		tableData.Clear();
		foreach (var set in DataManager.UserPresentFindByUserExResponse.DiaplayList)
		{
			tableData.Add(new PresentItemData() {
				id = set.id.Value,
				type = Constants.PresentTypeDictonary[set.item_type],
				itemId = set.item_id ?? 0,
				amount = set.amount ?? 0,
				message = set.message,
				grantedAt = set.granted_at,
			});
		}
		UpdateContents();
	}

	public void OnPressCell(PresentTableViewCell cell)
	{
		if (present != null)
			present.OnPressCell(tableData[cell.DataIndex].id);
	}
}
