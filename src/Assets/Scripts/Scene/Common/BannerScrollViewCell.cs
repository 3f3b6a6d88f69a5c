/*
 * Pairs a banner record with a paging scroll cell whose UpdateContent leaves the cell unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


public class BannerItemData
{
    public string bannerImageName;
    public int? id;
}

public class BannerScrollViewCell : PagingScrollViewCell<BannerItemData>
{
    [SerializeField]
    protected Image banner;

    public override void UpdateContent(BannerItemData itemData)
    {
    }
}
