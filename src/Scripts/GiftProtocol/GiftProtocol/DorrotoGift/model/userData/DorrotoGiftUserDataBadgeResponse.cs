/*
 * Holds the badge counters from the userData.badge call and exposes them as getters that return
 * false or 0 when result is null. Inside a non-null result a missing field is not defaulted, and
 * Value throws. IsMissionClearCount combines the two mission getters, and IsValidLimitedShop
 * derives its answer from a -1 marker in a time field.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserDataBadgeResponse : ResponseBody
	{
		public DorrotoGiftUserDataBadgeResponse()
		{
		}

        /// <summary>
        /// 結果
        /// </summary>
        [JsonName("result")]
		public DorrotoGiftUserDataBadgeResultData result;


        /// <summary>
        /// 有効なレイドイベントが登録されているか
        /// </summary>
        public bool IsValidRaidEvent
        {
            get
            {
                // Each getter checks result first, so a response without a result body reads as no
                // badges.
                if(result == null){
                    return false;
                }

                // A non-null result does not cover this field: a null raid_event still throws.
                return this.result.raid_event.Value;
            }
        }

        /// <summary>
        /// ボスバトル・レスキュー依頼数
        /// </summary>
        public int RescueRequestCount
        {
            get
            {
                if(result == null){
                    return 0;
                }

                return this.result.rescue.Value;
            }
        }

        /// <summary>
        /// 未受取プレゼント数
        /// </summary>
        public int PresentCount
        {
            get
            {
                if(result == null){
                    return 0;
                }

                // Reads the camel-cased userPresent field, unlike its snake_case neighbours.
                return this.result.userPresent.Value;
            }
        }

        /// <summary>
        /// フレンド申請数
        /// </summary>
        public int FriendRequestCount
        {
            get
            {
                if(result == null){
                    return 0;
                }

                return this.result.friend_request.Value;
            }
        }

        /// <summary>
        /// 受信ギフト数
        /// </summary>
        public int GiftRecieveCount
        {
            get
            {
                if(result == null){
                    return 0;
                }

                return this.result.user_gift.Value;
            }
        }

        /// <summary>
        /// デイリーミッションクリア可能数
        /// </summary>
        public int MissionDailyClearCount
        {
            get
            {
                if(result == null){
                    return 0;
                }

                return this.result.mission_day.Value;
            }
        }
        /// <summary>
        /// オールクリアミッションクリア可能数
        /// </summary>
        public int MissionAllClearCount
        {
            get
            {
                if(result == null){
                    return 0;
                }

                return this.result.mission_all.Value;
            }
        }
        /// <summary>
        /// デイリーミッションもしくはオールクリアミッションクリア可能数がいずれか1つ以上か
        /// </summary>
        public bool IsMissionClearCount
        {
            get
            {
                if(result == null){
                    return false;
                }

                // True when either count is above 0, e.g. daily 0 and all-clear 2 give true; the
                // null guard above repeats the ones inside the two getters.
                return ( (MissionDailyClearCount > 0) || (MissionAllClearCount > 0) );
            }
        }

        /// <summary>
        /// キャンペーンが有効か
        /// </summary>
        public bool IsValidCampaign
        {
            get
            {
                if(result == null){ return false; }

                return result.isValidCampaign.Value;
            }
        }

        /// <summary>
        /// クリスタルセール中か
        /// </summary>
        public bool IsCrystalSale
        {
            get
            {
                if(result == null){ return false; }

                return result.is_crystal_sale.Value;
            }
        }

        /// <summary>
        /// 期間限定ショップがアクティブか
        /// </summary>
        public bool IsValidLimitedShop
        {
            get
            {
                if(result == null){ return false; }

                // Any value other than -1 counts as active, including 0; only -1 turns it off, and
                // a null value throws.
                return !( result.last_limited_end_at.Value == -1 );
            }
        }
	}
}
