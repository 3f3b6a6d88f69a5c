/// <summary>
/// ギフト画面のチュートリアル. 初回だけページ送りで表示する
/// </summary>
public class GiftPageTutorial : MultiPageTutorial
{
	protected override string TutorialKey
	{
		get { return "gift_page_tutorial"; }
	}
}
