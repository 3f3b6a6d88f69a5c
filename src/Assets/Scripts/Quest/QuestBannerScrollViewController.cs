/*
 * On Start, clears earlier pages, fills the paging banner view with one BannerItemData per
 * DataManager event banner URL, and lays out the contents from page 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class QuestBannerScrollViewController : PagingScrollViewController<BannerItemData> {

    public void LoadData()
    {
        // リストを初期化
        pageData.Clear();

        // データ取得
        var itemList = DataManager.EventBannerUrlList;

        // データの格納
        foreach (var item in itemList) {
            pageData.Add( new BannerItemData() { bannerImageName = item });
        }

        SetUpContents(0);
    }

    override protected void Start()
    {
        base.Start();

        // データの読み込み
        LoadData();
    }
}
