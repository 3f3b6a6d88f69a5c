/*
 * Maps the quest status response into a story list; both derived members locate the story whose no
 * equals 10000 and work on its episode list, BannerUrlList further filtering those episodes by
 * play status.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.playQuest.findAllQuestWithPlayStatus'のレスポンス
	/// </summary>
	public class DorrotoGiftPlayQuestFindAllQuestWithPlayStatusResponse : ResponseBody
	{

		[JsonName("result")]
		public DorrotoGiftPlayQuestFindAllQuestWithPlayStatusResultData result;

		// ストーリーリスト
		public List<Game_Story_TableJson> QuestStoryList
		{
			get
			{
				return result.list;
			}
		}

		// イベントエピソードリスト
		public List<Game_Episode_TableJson> EventEpisodeList
		{
			get
			{
				return result.list.Where(c => c.no == 10000)
    				.Select(c => c.episode).First();
			}
		}

        // ByannerのURLリスト
        public List<string> BannerUrlList
        {
            get
            {
                // A fresh list per call; it stays empty when no episode is valid.
                var bannerList = new List<string>();
                result.list
                    .Where(c => c.no == 10000)
                    .Select(c => c.episode).First().ForEach(c => {
                        // is_valid.Value throws when is_valid is null, so each episode needs a
                        // play status with is_valid set; only valid episodes add their banner URL,
                        // in list order.
                        if(c.play_status.is_valid.Value)
                         {
                            bannerList.Add(c.image_banner_url);
                        }
                    });

                return bannerList;
            }
        }
    }

	/// <summary>
	/// 'dorroto.gift.playQuest.findAllQuestWithPlayStatus'のレスポンスのresult部
	/// </summary>
	public class DorrotoGiftPlayQuestFindAllQuestWithPlayStatusResultData
	{
		public List<Game_Story_TableJson> list { get; set; }
	}

}
