/*
 * Holds one present's display data and the cell that shows it. UpdateContent fills the icon,
 * title, count, message and grant date from the item. The receive button passes this cell to the
 * table view, which finds the present's id from the cell's DataIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class PresentItemData : ItemDataBase
{
	public int id;
	public Constants.PresentTypeNum type;
	public int itemId;
	public int amount;
	public string message;
	public long? grantedAt;
}

public class PresentTableViewCell : TableViewCell<PresentItemData>
{
	[SerializeField]
	private PresentTableViewController tableView;
	[SerializeField]
	private Image itemImage;
	[SerializeField]
	private Text titleText;
	[SerializeField]
	private Text countText;
	[SerializeField]
	private Text messageText;
	[SerializeField]
	private Text dateText;

	public override void UpdateContent(PresentItemData itemData)
	{
		ComUtil.SetItemIcon(itemImage, itemData.type, itemData.itemId);
		titleText.text = ComUtil.MakeItemTitleText(itemData.type, Constants.TextColorNum.WHITE, itemData.itemId);
		countText.text = ComUtil.MakeItemCountText(itemData.type, Constants.TextColorNum.YELLOW, itemData.amount, itemData.itemId);
		messageText.text = itemData.message;
		dateText.text = TimeUtil.ConvertUnixTimeToString(itemData.grantedAt);
	}

	public void OnClickedReceiveButton()
	{
		// Without a linked table view, the tap is ignored.
		if (tableView != null)
			tableView.OnPressCell(this);
	}
}
