using UnityEngine;

/// <summary>
/// テーブルビューのセルの基底
/// </summary>
public class TableViewCell<T> : MonoBehaviour
{
	/// <summary>
	/// 表示しているデータのインデックス
	/// </summary>
	public int DataIndex { get; set; }

	/// <summary>
	/// データの内容を表示に反映する
	/// </summary>
	public virtual void UpdateContent(T itemData)
	{
	}
}
