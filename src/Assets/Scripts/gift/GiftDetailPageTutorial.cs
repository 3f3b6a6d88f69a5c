/// <summary>
/// ギフト詳細画面のチュートリアル. 初回だけページ送りで表示する
/// </summary>
public class GiftDetailPageTutorial : GiftPageTutorial
{
	protected override string TutorialKey
	{
		get { return "gift_detail_page_tutorial"; }
	}
}
