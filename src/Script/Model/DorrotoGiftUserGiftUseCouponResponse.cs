/*
 * Reply class for a single coupon fetch. The JSON "result" value is read as one user gift row, and
 * each accessor pulls one coupon field from it. Every accessor first checks result for null and
 * then returns a fallback: NONE for the type, null for the strings and -1 for the expiry.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    /// <summary>
    /// クーポン取得（単体テスト専用）
    /// </summary>
    public class DorrotoGiftUserGiftUseCouponResponse : ResponseBody
    {
        [JsonName("result")]
        public UserBox_UserGift_TableJson result;


        /// <summary>
        /// クーポン種類の取得
        /// </summary>
        public Constants.CouponTypeNum CouponType
        {
            get
            {
                if (result == null)
                {
                    return Constants.CouponTypeNum.NONE;
                }
                // Translates display_type through Constants.CouponTypeDictonary. Only a null
                // result is handled here; result.coupon is read as is.
                return Constants.CouponTypeDictonary[result.coupon.display_type];
            }
        }

        /// <summary>
        /// クーポンリンクの取得
        /// </summary>
        public string CouponLink
        {
            get
            {
                if (result == null)
                {
                    return null;
                }
                return result.coupon.coupon_key;
            }
        }

        /// <summary>
        /// クーポンCodeの取得
        /// </summary>
        public string CouponCode
        {
            get
            {
                if (result == null)
                {
                    return null;
                }
                return result.coupon.coupon_code;
            }
        }

        /// <summary>
        /// クーポン名の取得
        /// </summary>
        public string CouponName
        {
            get
            {
                if (result == null)
                {
                    return null;
                }
                return result.coupon.coupon_name;
            }
        }

        /// <summary>
        /// クーポン有効期限の取得
        /// </summary>
        public long ExpiredAt
        {
            get
            {
                if (result == null)
                {
                    return -1;
                }
                // Unwraps expired_at with .Value, so a coupon with no expiry value throws
                // InvalidOperationException here instead of returning -1.
                return result.coupon.expired_at.Value;
            }
        }

    }
}
