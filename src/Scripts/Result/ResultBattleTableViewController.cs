/*
 * Collects result rows before display: each SetBonusData call appends one item to the inherited
 * tableData, and ShowTableData then calls UpdateContents, so items should all be added before it
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(ScrollRect))]
public class ResultBattleTableViewController : TableViewController<ResultBattleItemData>
{
	private void LoadData()
	{
		UpdateContents();
	}

	protected override float CellHeightAtIndex(int index)
	{
		return base.CellHeightAtIndex(index);
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public void SetBonusData(ResultBattleItemData bonusData)
	{
		tableData.Add(bonusData);
	}

	public void ShowTableData()
	{
		LoadData();
	}
}
