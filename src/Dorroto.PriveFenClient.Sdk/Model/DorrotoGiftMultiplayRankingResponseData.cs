/*
 * Reply to the ranking call. The result holds the requesting user's own row, a friend ranking list
 * and the overall event ranking list. The response's properties expose those lists and the user's
 * overall rank, friend rank and contribution. The three row types have the same fields and differ
 * only in type name.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMultiplayRankingResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMultiplayRankingResultData result;

		public List<ALLRanking> TotalRankingList {
			get {
				// The list is returned by reference, not copied, so changes to it show in result;
				// the same holds for FriendRankingList.
				return result.raid_event_ranking;
			}
		}

		public List<FriendRanking> FriendRankingList {
			get {
				return result.friend;
			}
		}

		public int MyAllRanking {
			get {
				// These three read result.user and unwrap its nullable values; e.g. a user row
				// with all_ranking 12 and contribution 3400 gives MyAllRanking 12 and
				// MyContribution 3400.
				return result.user.all_ranking.Value;
			}
		}

		public int MyFriendRanking {
			get {
				return result.user.friend_ranking.Value;
			}
		}

		public int MyContribution {
			get {
				return result.user.contribution.Value;
			}
		}
	}

	public class DorrotoGiftMultiplayRankingResultData
	{
		//user
		public UserRanking user { get; set; }

		//友達ランキング
		public List<FriendRanking> friend { get; set; }

		//全体ランキング
		public List<ALLRanking> raid_event_ranking{ get; set; }
	}


	/// <summary>
	/// The requesting user's own row: overall and friend ranks, contribution, name, rank and leader
	/// pawn, plus the row position in no.
	/// </summary>
	public class UserRanking
	{
		/// <summary>ユーザーID</summary>
		public int? user_id{ get; set; }

		//順番
		public int? no{ get; set; }

		/// <summary>総合ランキング</summary>

		public int? all_ranking{ get; set; }

		/// <summary>友人ランキング</summary>

		public int? friend_ranking{ get; set; }

		/// <summary>貢献度</summary>

		public int? contribution{ get; set; }

		/// <summary>名前</summary>

		public String name{ get; set; }

		/// <summary>ランク</summary>

		public int? rank{ get; set; }

		/// <summary>リーダーのポーン</summary>

		public UserRanking_Leader leader{ get; set; }
	}

	//リーダーのポーン
	public class UserRanking_Leader
	{
		public int? pawn_id { get; set; }

		public String name { get; set; }

		public int? level { get; set; }

		//URL
		public String image { get; set; }
	}

	//友達ランキング
	public class FriendRanking
	{
		/// <summary>
		/// Same fields as UserRanking, with its own leader type of identical shape.
		/// </summary>
		public int? user_id{ get; set; }

		public int? no{ get; set; }

		public int? all_ranking{ get; set; }

		public int? friend_ranking{ get; set; }

		public int? contribution{ get; set; }

		public String name{ get; set; }

		public int? rank{ get; set; }

		public FriendRanking_Leader leader{ get; set; }
	}

	//リーダーのポーン
	public class FriendRanking_Leader
	{
		public int? pawn_id { get; set; }

		public String name { get; set; }

		public int? level { get; set; }

		//URL
		public String image { get; set; }
	}

	//全ランキング
	public class ALLRanking
	{
		/// <summary>
		/// Same fields again for the overall ranking rows, also with a matching leader type.
		/// </summary>
		public int? user_id{ get; set; }

		public int? no{ get; set; }

		public int? all_ranking{ get; set; }

		public int? friend_ranking{ get; set; }

		public int? contribution{ get; set; }

		public String name{ get; set; }

		public int? rank{ get; set; }

		public ALLRanking_Leader leader{ get; set; }
	}

	//リーダーのポーン
	public class ALLRanking_Leader
	{
		public int? pawn_id { get; set; }

		public String name { get; set; }

		public int? level { get; set; }

		//URL
		public String image { get; set; }
	}

}
