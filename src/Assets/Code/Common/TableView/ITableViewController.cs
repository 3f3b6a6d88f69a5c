/// <summary>
/// データ型によらずテーブルビューのスクロールを操作する
/// </summary>
public interface ITableViewController
{
	void LockScroll(float position = 1.0f);
	void UnlockScroll();
}
