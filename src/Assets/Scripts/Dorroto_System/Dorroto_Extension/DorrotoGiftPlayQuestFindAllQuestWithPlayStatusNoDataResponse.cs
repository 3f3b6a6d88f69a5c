/*
 * Maps the NoData quest status reply to its story list and exposes the episode list of the one
 * story whose no is 10000.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// 'dorroto.gift.playQuest.findAllQuestWithPlayStatus'のストーリーデータなしレスポンス
	/// </summary>
	public class DorrotoGiftPlayQuestFindAllQuestWithPlayStatusNoDataResponse : ResponseBody
	{

		[JsonName("result")]
		public DorrotoGiftPlayQuestFindAllQuestWithPlayStatusNoDataResultData result;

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
				// Takes the first story with no 10000 and returns its episode list; First throws
				// when no story has that number, and result.list must be set.
				return result.list.Where(c => c.no == 10000)
					.Select(c => c.episode).First();
			}
		}

	}

	/// <summary>
	/// 'dorroto.gift.playQuest.findAllQuestWithPlayStatus'のストーリーデータなしレスポンスのresult部
	/// </summary>
	public class DorrotoGiftPlayQuestFindAllQuestWithPlayStatusNoDataResultData
	{
		public List<Game_Story_TableJson> list { get; set; }
	}

}
