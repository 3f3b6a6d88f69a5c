using UnityEngine;

/// <summary>
/// ページ送りスクロールビューのページの基底
/// </summary>
public class PagingScrollViewCell<T> : MonoBehaviour
{
	/// <summary>
	/// 表示しているページのインデックス
	/// </summary>
	public int DataIndex { get; set; }

	public virtual void UpdateContent(T itemData)
	{
	}
}
