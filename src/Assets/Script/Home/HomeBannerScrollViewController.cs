/*
 * Rebuilds pageData from the information entries flagged as home banners, keeping each one's head
 * image url and id. It lays the pages out from page 0 and returns their count; with no information
 * response, it returns 0.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// ホームのバナー (お知らせのうち is_home_banner のもの)
/// </summary>
public class HomeBannerScrollViewController : PagingScrollViewController<BannerItemData> {

	/// <summary>
	/// バナーを読み込み、その数を返す
	/// </summary>
	public int LoadData() {
		pageData.Clear();
		if (DataManager.InformationGetResponse != null) {
			foreach (var info in DataManager.InformationGetResponse.result.list.Where(c => c.data.is_home_banner == true)) {
				pageData.Add(new BannerItemData() { bannerImageName = info.image.head.url, id = info.id });
			}
		}
		SetUpContents(0);
		return pageData.Count;
	}

	/// <summary>
	/// 表示中のバナーのお知らせID
	/// </summary>
	public int? CurrentInformationId {
		get { return pageData.Count > 0 ? pageData[CurrentPage].id : null; }
	}
}
