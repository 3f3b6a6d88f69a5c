/*
 * Reads a login-limited shop reply in which only the first product matters: IsLimitedShopEncount
 * reports whether any product came back, and the remaining properties take end time, price, shop
 * type and banner URL from list[0]. Those properties guard only a null list, not a null result or
 * an empty list, so callers need IsLimitedShopEncount to be true before reading them.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 'dorroto.gift.product.LoginLimitedShop'のレスポンス
    /// </summary>
    public class DorrotoGiftProductLoginLimitedShopResponse : ResponseBody
    {
        [JsonName("result")]
        public DorrotoGiftProductLoginLimitedShopResultData result;

        #region プロパティ

        // リミテッドショップ発動のありなし
        public bool IsLimitedShopEncount
        {
            // Checks run from the outside in, so result.list is never read while result is null;
            // one or more products gives true.
            get
            {
                if (this.result == null)
                {
                    return false;
                }
                if (this.result.list == null)
                {
                    return false;
                }
                if (this.result.list.Count == 0)
                {
                    return false;
                }
                return true;
            }
        }

        public long EndAtTime
        {
            get
            {
                // A null list yields 0 while a first product without limited_end_at yields -1, so
                // the two cases can be told apart.
                if (this.result.list == null)
                {
                    return 0;
                }

                if (this.result.list[0].limited_end_at == null)
                {
                    return -1;
                }

                return this.result.list[0].limited_end_at.Value;
            }
        }

        public int Price
        {
            get
            {
                if (this.result.list == null)
                {
                    return 0;
                }
                // price.Value throws InvalidOperationException when the first product has no
                // price.
                return this.result.list[0].price.Value;
            }
        }

        public Constants.LimitedShopTypeNum Type
        {
            get
            {
                if (this.result.list == null)
                {
                    return Constants.LimitedShopTypeNum.NONE;
                }
                // The first product's account_type is looked up in
                // Constants.LimitedShopTypeDictonary; NONE comes back only for a null list.
                return Constants.LimitedShopTypeDictonary[this.result.list[0].account_type];
            }
        }

        public string BannerUrl
        {
            get
            {
                if (this.result.list == null)
                {
                    return null;
                }
                return this.result.list[0].data.display.image_url;
            }
        }


        #endregion
    }

    /// <summary>
    /// 'dorroto.gift.product.LoginLimitedShop'のレスポンスのresult部
    /// </summary>
    public class DorrotoGiftProductLoginLimitedShopResultData
    {
        // ショップID
        public string shop_type { get; set; }

        // 表示場所ID
        public string display_type { get; set; }

        // データリスト
        public List<Product_TableJson> list { get; set; }
    }

}
