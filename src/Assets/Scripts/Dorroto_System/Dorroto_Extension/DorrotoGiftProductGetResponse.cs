/*
 * Wraps the product list response and derives shop-level values from result.list and its sibling
 * fields. ProductCount and both iap_code lookups guard a null list, returning 0 or null; the
 * remaining members dereference result and its list directly.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// 'dorroto.gift.product.get'のレスポンス
    /// </summary>
    public class DorrotoGiftProductGetResponse : ResponseBody
    {

        [JsonName("result")]
        public DorrotoGiftProductGetResultData result;

        //商品リスト
        public List<Product_TableJson> ProductList
        {
            get { return result.list; }
        }

        //商品リストカウント
        public int ProductCount
        {
            get
            {
                if (this.result.list == null)
                {
                    return 0;
                }
                else
                {
                    return this.result.list.Count;
                }
            }
        }

        //ショップタイプ取得
        public Constants.ShopTypeNum ShopType
        {
            get
            {
                // The raw shop_type string is used as the key into Constants.ShopTypeDictonary, so
                // the server's value must be one of its keys.
                return Constants.ShopTypeDictonary[this.result.shop_type];
            }
        }

        //リストタイムAt取得
        public long ListTimeAt
        {
            get
            {
                // .Value throws InvalidOperationException when list_time_at was absent from the
                // reply.
                return result.list_time_at.Value;
            }
        }



        // セール中か
        public bool IsSale
        {
            get
            {
                // True once any product has is_sale true; each product scanned until then must
                // have is_sale present for .Value.
                return this.result.list.Any(c => c.data.display.is_sale.Value == true);
            }
        }

        // 終了タイムの計算処理
        public long MaxEndAt
        {
            get
            {
                // One negative limited_end_at anywhere makes the result -1 before any maximum is
                // taken; end times 500 and -1 give -1.
                if (this.result.list.Any(c => c.limited_end_at.Value < 0))
                {
                    return -1;
                }

                // 最大時間を取得
                long endTimeMax = this.result.list
                    .OrderByDescending(c => c.limited_end_at)
                    .First().limited_end_at.Value;

                // endTimeMax is the top end time after the descending sort, e.g. 900 from 500 and
                // 900; it is returned only when this comparison is positive, otherwise -1.
                int compereTime = UnixTime.CompereUnixTimeAndNow(endTimeMax);

                if (compereTime > 0)
                {
                    return endTimeMax;// 現在時刻よりも大きければ
                }
                return -1;// 過ぎていれば
            }
        }

        /// <summary> プロダクトの名前をiap_codeから取得。
        ///</summary>
        public string GetProductNameFromCode(string code)
        {
            if(this.result.list == null || code == null)
            {
                return null;
            }
            // This Any check keeps the First call below from throwing when no product carries the
            // code.
            if(!this.result.list.Any(c => c.iap_code == code))
            {
                return null;
            }

            // 一致しているのがあれば、それを返す。なければ、null
            return this.result.list.First(c => c.iap_code == code).name;
        }

        /// <summary> プロダクトの値段をiap_codeから取得。
        ///</summary>
        public int GetProductPriceFromCode(string code)
        {
            if (this.result.list == null || code == null)
            {
                return 0;
            }
            // A matching product with a null price still throws at .Value.
            if (!this.result.list.Any(c => c.iap_code == code))
            {
                return 0;
            }

            // 一致しているのがあれば、それを返す。なければ、0
            return this.result.list.First(c => c.iap_code == code).price.Value;
        }
    }

    /// <summary>
    /// 'dorroto.gift.product.get'のレスポンスのresult部
    /// </summary>
    public class DorrotoGiftProductGetResultData
    {
        public List<Product_TableJson> list { get; set; }

        public long? list_time_at { get; set; }

        public string shop_type { get; set; }
    }

}
