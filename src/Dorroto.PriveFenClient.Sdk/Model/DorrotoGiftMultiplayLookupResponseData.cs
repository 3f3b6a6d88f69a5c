/*
 * Reply to the lookup call. The result gathers the raid event, the current encounter, the boss
 * pawn, rescue statistics, the event summary and the ranking maximum. The response's properties
 * pull single values out of these nested objects.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayLookupResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayLookupResultData result;

		//Property

		//コンテラポレーション情報のコンテラポレーションの総貢献度

		public int ContributionSummary {
			get {
				// A missing result or summary yields 0 contribution.
				if (result == null || result.raid_event_summary == null) {
					return 0;
				}
				return result.raid_event_summary.data.contribution.Value;
			}
		}

		//コンテラポレーション情報のコンテラポレーションの総合ランキング

		public int RankSummary {
			get {
				if (result == null || result.raid_event_summary == null) {
					// -1 marks a missing summary here, whereas ContributionSummary falls back to
					// 0.
					return -1;
				}
				return result.raid_event_summary.data.rank.Value;
			}
		}

		//救助カウント

		public int ResucueCount {
			get {
				// 0 rescuers when the result or the rescue block is missing.
				if (result == null || result.rescue == null) {
					return 0;
				}
				return result.rescue.user.Value;
			}
		}

		//ボスポーン ID

		public int BossPawnId {
			get {
				// The boss, time limit and encounter properties read straight through the nested
				// objects and have no fallback value.
				return result.pawn.id.Value;
			}
		}

		//ボス名

		public string BossName {
			get {
				return result.pawn.data.name;
			}
		}

		//持ち時間、秒単位

		public int BattleLimitTime {
			get {
				return result.raid_event.data.limit.battle_time.Value;
			}
		}

		//遭遇回数

		public int EncounterCount {
			get {
				return result.rescue.encounter.Value;
			}
		}

		//遭遇回数文字列

		public string EncounterCountText {
			get {
				return result.rescue.encounter.ToString ();
			}
		}

		//ランキングの最大値

		public int? RankingMax {
			get {
				// Passed through as nullable, so null means the reply had no ranking_max.
				return result.ranking_max;
			}
		}
	}

	public class DorrotoGiftMultiplayLookupResultData
	{
		public RaidEvent_TableJson raid_event { get; set; }

		public Encounter_TableJson encounter{ get; set; }

		public Game_Pawn_TableJson pawn{ get; set; }

		public MultiplayLookupRescue rescue{ get; set; }

		public RaidEventSummary_TableJson raid_event_summary{ get; set; }

		public int? ranking_max{ get; set; }
	}

	//救助者統計
	public class MultiplayLookupRescue
	{
		/// <summary>
		/// user and encounter are the counts behind ResucueCount and EncounterCount.
		/// </summary>
		public int? user { get; set; }

		public int? encounter { get; set; }
	}
}
