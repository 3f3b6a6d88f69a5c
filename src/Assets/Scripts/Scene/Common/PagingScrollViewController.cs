using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ページ送りスクロールビューの基底 (pageData の1件ごとに cellBase からページを作って横に並べる)
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class PagingScrollViewController<T> : MonoBehaviour
{
	protected List<T> pageData = new List<T>();

	[SerializeField] private GameObject cellBase;	// ページのテンプレート

	private ScrollRect scrollRect { get { return GetComponent<ScrollRect>(); } }	// 親の Awake から先に呼ばれても使えるように
	private readonly List<PagingScrollViewCell<T>> cells = new List<PagingScrollViewCell<T>>();

	/// <summary>
	/// 表示中のページ
	/// </summary>
	public int CurrentPage { get; private set; }

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		cellBase.SetActive(false);
	}

	/// <summary>
	/// pageData の内容でページを作り、startPage を表示する
	/// </summary>
	protected void SetUpContents(int startPage)
	{
		float width = cellBase.GetComponent<RectTransform>().sizeDelta.x;
		for (int i = 0; i < pageData.Count; i++) {
			if (i == cells.Count) {
				cells.Add(CreateCell());
			}
			PagingScrollViewCell<T> cell = cells[i];
			cell.gameObject.SetActive(true);
			RectTransform rect = cell.GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(width * i, rect.anchoredPosition.y);
			cell.DataIndex = i;
			cell.UpdateContent(pageData[i]);
		}
		for (int i = pageData.Count; i < cells.Count; i++) {
			cells[i].gameObject.SetActive(false);
		}
		ShowPage(startPage);
	}

	private PagingScrollViewCell<T> CreateCell()
	{
		GameObject obj = Instantiate(cellBase, cellBase.transform.parent);
		PagingScrollViewCell<T> cell = obj.GetComponent<PagingScrollViewCell<T>>();
		if (cell == null) {
			// プレハブが無い場合はテンプレートにページの種類のコンポーネントを付ける
			Type cellType = GetType().Assembly.GetTypes().First(c => c.IsSubclassOf(typeof(PagingScrollViewCell<T>)) && !c.IsAbstract);
			cell = (PagingScrollViewCell<T>)obj.AddComponent(cellType);
		}
		return cell;
	}

	/// <summary>
	/// direction ページ分移動する (端からは反対の端へ)
	/// </summary>
	public void PageMove(int direction)
	{
		if (pageData.Count > 0) {
			ShowPage(((CurrentPage + direction) % pageData.Count + pageData.Count) % pageData.Count);
		}
	}

	/// <summary>
	/// 次のページへ自動送り
	/// </summary>
	public void AutoScroll()
	{
		PageMove(1);
	}

	public void LockScroll()
	{
		scrollRect.horizontal = false;
	}

	public void UnlockScroll()
	{
		scrollRect.horizontal = true;
	}

	private void ShowPage(int page)
	{
		CurrentPage = Mathf.Clamp(page, 0, Mathf.Max(pageData.Count - 1, 0));
		float width = cellBase.GetComponent<RectTransform>().sizeDelta.x;
		// ページを並べる Content (テンプレートの親) を表示ページへ動かす
		RectTransform content = (RectTransform)cellBase.transform.parent;
		content.anchoredPosition = new Vector2(-width * CurrentPage, content.anchoredPosition.y);
	}
}
