/*
 * Stacks one cell per tableData entry down a ScrollRect's content and sizes the content to fit. A
 * subclass fills tableData and calls UpdateContents. Cells are cloned from the cellBase template
 * when needed and kept in cells, where later updates reuse them by index. After NoReuseCell, every
 * update destroys the cells and builds them again. Scroll lock, reset and position save and
 * restore all act on the same ScrollRect and content rectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// テーブルビューの基底 (tableData の1件ごとに cellBase からセルを作って縦に並べる)
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class TableViewController<T> : PriveFenClientBaseBehaviour, ITableViewController
{
	protected List<T> tableData = new List<T>();

	[SerializeField] private GameObject cellBase;			// セルのテンプレート
	[SerializeField] private float spacingHeight = 4.0f;	// セルの間隔

	// 親の Awake から LockScroll されることがあるので、その時に取る
	private ScrollRect scrollRect { get { return GetComponent<ScrollRect>(); } }
	private readonly List<TableViewCell<T>> cells = new List<TableViewCell<T>>();
	private bool reuseCell = true;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		// The template is hidden so only its clones show; UpdateContents activates each clone it
		// uses, so clones of the inactive template still appear.
		cellBase.SetActive(false);
	}

	/// <summary>
	/// セルの高さ (テンプレートの高さ)
	/// </summary>
	protected virtual float CellHeightAtIndex(int index)
	{
		return cellBase.GetComponent<RectTransform>().sizeDelta.y;
	}

	/// <summary>
	/// tableData の内容でセルを作り直す
	/// </summary>
	protected void UpdateContents()
	{
		if (!reuseCell) {
			DestroyCells();
		}
		float y = 0.0f;
		for (int i = 0; i < tableData.Count; i++) {
			// Cells are added one at a time, and i equals cells.Count only when every earlier cell
			// exists, so the list has no gaps. With 3 cached cells and 5 entries, new cells are
			// made at i = 3 and 4.
			if (i == cells.Count) {
				cells.Add(CreateCell());
			}
			TableViewCell<T> cell = cells[i];
			cell.gameObject.SetActive(true);
			float height = CellHeightAtIndex(i);
			RectTransform rect = cell.GetComponent<RectTransform>();
			// A negative y places each cell below the one before. With height 100 and spacing 4,
			// cells sit at 0, -104 and -208.
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -y);
			rect.sizeDelta = new Vector2(rect.sizeDelta.x, height);
			y += height + spacingHeight;
			cell.DataIndex = i;
			cell.UpdateContent(tableData[i]);
		}
		// Cached cells past the data are hidden rather than destroyed, so a longer list later
		// reuses them.
		for (int i = tableData.Count; i < cells.Count; i++) {
			cells[i].gameObject.SetActive(false);
		}
		// セルを並べる Content (テンプレートの親) の高さ
		RectTransform content = (RectTransform)cellBase.transform.parent;
		// y ends with one spacing after the last cell, and an empty table gives a content height
		// of 0.
		content.sizeDelta = new Vector2(content.sizeDelta.x, y);
	}

	private TableViewCell<T> CreateCell()
	{
		GameObject obj = Instantiate(cellBase, cellBase.transform.parent);
		return obj.GetComponent<TableViewCell<T>>();
	}

	private void DestroyCells()
	{
		foreach (var cell in cells) {
			Destroy(cell.gameObject);
		}
		cells.Clear();
	}

	/// <summary>
	/// 以降はセルを使い回さず作り直す
	/// </summary>
	public void NoReuseCell()
	{
		reuseCell = false;
	}

	/// <summary>
	/// テキストの行数
	/// </summary>
	protected int GetLinCount(string text)
	{
		return string.IsNullOrEmpty(text) ? 1 : text.Split('\n').Length;
	}

	/// <summary>
	/// スクロールを止める (position: 1 が先頭)
	/// </summary>
	public void LockScroll(float position = 1.0f)
	{
		scrollRect.vertical = false;
		scrollRect.verticalNormalizedPosition = position;
	}

	public void UnlockScroll()
	{
		scrollRect.vertical = true;
	}

	public void ResetPosition()
	{
		scrollRect.verticalNormalizedPosition = 1.0f;
	}

	public void ResetCellsAndPosition()
	{
		DestroyCells();
		ResetPosition();
	}

	public float StorePosition()
	{
		return scrollRect.verticalNormalizedPosition;
	}

	public Vector2 StoreAnchoredPosition()
	{
		return ((RectTransform)cellBase.transform.parent).anchoredPosition;
	}

	public void RestoreAnchoredPosition(Vector2 position)
	{
		((RectTransform)cellBase.transform.parent).anchoredPosition = position;
	}
}
