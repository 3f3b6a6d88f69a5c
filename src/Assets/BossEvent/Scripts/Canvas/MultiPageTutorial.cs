/*
 * Shows a set of tutorial pages once per device: Play shows the first page unless the PlayerPrefs
 * key is already set or there are no pages, and each OnClickNext hides the current page and shows
 * the next, closing and saving the key after the last page.
 */
using UnityEngine;

/// <summary>
/// ギガギフトバトル画面のチュートリアル. 初回だけページ送りで表示する
/// </summary>
public class MultiPageTutorial : MonoBehaviour
{
	[SerializeField]
	private GameObject[] pages;

	private int pageIndex;

	/// <summary>
	/// 表示済みを覚える PlayerPrefs のキー
	/// </summary>
	protected virtual string TutorialKey
	{
		get { return "multi_page_tutorial"; }
	}

	/// <summary>
	/// スライドイン終了時に呼ばれる
	/// </summary>
	public void Play()
	{
		if (PlayerPrefs.GetInt(TutorialKey, 0) > 0 || pages.Length == 0) {
			return;
		}
		pageIndex = 0;
		gameObject.SetActive(true);
		pages[pageIndex].SetActive(true);
	}

	/// <summary>
	/// 次のページへ. 最後のページなら閉じる
	/// </summary>
	public void OnClickNext()
	{
		pages[pageIndex].SetActive(false);
		pageIndex++;
		if (pageIndex < pages.Length) {
			pages[pageIndex].SetActive(true);
			return;
		}
		gameObject.SetActive(false);
		PlayerPrefs.SetInt(TutorialKey, 1);
		PlayerPrefs.Save();
	}
}
