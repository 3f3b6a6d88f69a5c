/*
 * Models the reply to the mission-activity accept call. The JSON "result" object is deserialized
 * into DorrotoGiftMissionActivityAcceptResultData. Its nested types split rewards into three
 * groups: those granted directly (gold, crystal, sphere, pawn, coupon), those sent as presents
 * (Accept_Present_Info) and those that could not be received (Accept_Error_Info). The response's
 * read-only properties flatten these into totals, counts and lists. Counts and sums fall back to 0
 * when a part is absent, while list properties hand back null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Every helper property below reads the result field directly, so they are meaningful only
	/// once the reply has been deserialized into it.
	/// </summary>
	public class DorrotoGiftMissionActivityAcceptResponse : ResponseBody
	{
		// result
		[JsonName("result")]
		public DorrotoGiftMissionActivityAcceptResultData result;

		// ゴールドの合計
		public int SumGold{
			get{
				// A null gold counts as 0, so callers can add the total without their own null
				// check; e.g. a reply without gold yields 0, one with gold 300 yields 300.
				if (result.gold == null) {
					return 0;
				}
				return result.gold.Value;
			}
		}

		// クリスタルの合計
		public int SumCrystal{
			get{
				if (result.crystal == null) {
					return 0;
				}
				return result.crystal.Value;
			}
		}

		// スフィアの数
		public int SphereCount{
			get{
				if(result.sphere == null){
					return 0;
				}
				// Counts entries in the directly granted sphere list; a null list and an empty
				// list both give 0.
				return result.sphere.Count;
			}
		}

		// スフィアリスト
		public List<Item_Accept_Id> SphereList{
			get{
				// Returns the list itself, which can be null even though SphereCount reports 0 in
				// that case; CouponList and PawnList behave the same way.
				return result.sphere;
			}
		}

		// 抽選券の数
		public int CouponCount{
			get{
				if(result.coupon == null){
					return 0;
				}
				return result.coupon.Count;
			}
		}

		// 抽選券リスト
		public List<Coupon_Data_Detail> CouponList{
			get{
				return result.coupon;
			}
		}


		// ポーンの数
		public int PawnCount{
			get{
				if(result.pawn == null){
					return 0;
				}
				return result.pawn.Count;
			}
		}

		// ポーンリスト
		public List<Item_Accept_Id> PawnList{
			get{
				return result.pawn;
			}
		}

		#region presenrt

		public int PresentSumGold{
			get{
				// Both the present block and its gold list may be absent; either case gives 0.
				if (result.present == null || result.present.gold == null) {
					return 0;
				}
				// Adds up amount over all present gold entries, e.g. amounts 100 and 250 give 350;
				// an empty list sums to 0.
				return result.present.gold.Sum (c => c.amount.Value);
			}
		}

		public int PresentSumCrystal{
			get{
				if (result.present == null || result.present.crystal == null) {
					return 0;
				}
				return result.present.crystal.Sum (c => c.amount.Value);
			}
		}

		public int PresentPawnCount{
			get{
				if (result.present == null || result.present.pawn == null) {
					return 0;
				}
				return result.present.pawn.Count;
			}
		}

		public List<int?> PresentPawnList{
			get{
				if (result.present == null || result.present.pawn == null) {
					// Unlike the count properties, the present list properties return null rather
					// than an empty list when nothing was sent as a present.
					return null;
				}
				// Projects each present pawn entry to its item_id in list order, keeping null IDs
				// as null elements; a new list is built on every read.
				return result.present.pawn.Select (c => c.item_id).ToList ();
			}
		}

		public int PresentSphereCount{
			get{
				if (result.present == null || result.present.sphere == null) {
					return 0;
				}
				return result.present.sphere.Count;
			}
		}

		public List<int?> PresentSphereList{
			get{
				if (result.present == null || result.present.sphere == null) {
					return null;
				}
				return result.present.sphere.Select (c => c.item_id).ToList ();
			}
		}

		#endregion
	}

	/// <summary>
	/// Maps the JSON result object: gold and crystal are single totals, while sphere, pawn and
	/// coupon hold one entry per granted item.
	/// </summary>
	public class DorrotoGiftMissionActivityAcceptResultData
	{
		/// <summary>
		/// ゴールド 
		/// </summary>
		public int? gold { get; set; }
		/// <summary>
		/// クリスタル
		/// </summary>
		public int? crystal { get; set; }
		/// <summary>
		/// 進化の欠片
		/// </summary>
		public List<Item_Accept_Id> sphere { get; set; }
		/// <summary>
		/// ポーンリスト 
		/// </summary>
		public List<Item_Accept_Id> pawn { get; set; }
		/// <summary>
		/// 抽選券リスト 
		/// </summary>
		public List<Coupon_Data_Detail> coupon { get; set; }
		/// <summary>
		/// プレゼント追加情報 
		/// </summary>
		public Accept_Present_Info present { get; set; }
		/// <summary>
		/// エラー情報 
		/// </summary>
		public Accept_Error_Info error{ get; set; }
	}

	//ガチャ・クエスト報酬ID
	public class Item_Accept_Id
	{
		/// <summary>
		/// ガチャ・クエスト報酬ID 
		/// </summary>
		public int? id { get; set; }

		public Item_Accept_Id ()
		{
		}
	}

	/// <summary>
	/// Rewards sent as presents instead of being granted directly, grouped by kind, each kind as a
	/// list of Accept_Present_Datas.
	/// </summary>
	public class Accept_Present_Info
	{
		/// <summary>
		/// ポーン 
		/// </summary>
		public List<Accept_Present_Datas> pawn { get; set; }
		/// <summary>
		/// 進化の欠片 
		/// </summary>
		public List<Accept_Present_Datas> sphere { get; set; }
		/// <summary>
		/// ゴールド
		/// </summary>
		public List<Accept_Present_Datas> gold { get; set; }
		/// <summary>
		/// クリスタル
		/// </summary>
		public List<Accept_Present_Datas> crystal { get; set; }

		public Accept_Present_Info ()
		{
		}
	}

	/// <summary>
	/// One present entry; per the field notes, quantity rewards fill amount and item rewards fill
	/// item_id, while mission_id ties the entry to its mission.
	/// </summary>
	public class Accept_Present_Datas
	{
		/// <summary>
		/// 配布数量（スフィア、コンバットヘッド以外の受領不可能報酬） 
		/// </summary>
		public int? amount { get; set; }
		/// <summary>
		/// アイテムID（スフィア、コンバットヘッドの受領不可能報酬） 
		/// </summary>
		public int? item_id { get; set; }
		/// <summary>
		/// ミッションID 
		/// </summary>
		public int? mission_id { get; set; }

		public Accept_Present_Datas ()
		{
		}
	}

	/// <summary>
	/// Rewards that could not be received, by kind: pawn and sphere use item-based entries, while
	/// gold, crystal, crystal_free, crystal_purchased and bp use amount-based entries, each
	/// carrying a detail reason.
	/// </summary>
	public class Accept_Error_Info {
		/// <summary>
		/// 受領不可能ポーン報酬リスト 
		/// </summary>
		public List<Accept_Error_Item_Datas> pawn { get; set; }
		/// <summary>
		/// 受領不可能スフィア報酬リスト 
		/// </summary>
		public List<Accept_Error_Item_Datas> sphere { get; set; }
		/// <summary>
		/// 受領不可能ゴールド報酬リスト 
		/// </summary>
		public List<Accept_Error_Amount_Datas> gold { get; set; }
		/// <summary>
		/// 受領不可能クリスタル
		/// </summary>
		public List<Accept_Error_Amount_Datas> crystal { get; set; }
		/// <summary>
		/// 受領不可能フリークリスタル 
		/// </summary>
		public List<Accept_Error_Amount_Datas> crystal_free { get; set; }
		/// <summary>
		/// 受領不可能プレミアムクリスタル 
		/// </summary>
		public List<Accept_Error_Amount_Datas> crystal_purchased { get; set; }
		/// <summary>
		/// 受領不可能BP報酬リスト 
		/// </summary>
		public List<Accept_Error_Amount_Datas> bp { get; set; }

		public Accept_Error_Info ()
		{
		}
	}

	public class Accept_Error_Item_Datas
	{
		/// <summary>
		/// 理由 
		/// </summary>
		public String detail { get; set; }
		/// <summary>
		/// アイテムID（スフィア、コンバットヘッドの受領不可能報酬） 
		/// </summary>
		public int? item_id { get; set; }
		/// <summary>
		/// ミッションID 
		/// </summary>
		public int? mission_id { get; set; }

		public Accept_Error_Item_Datas ()
		{
		}
	}

	public class Accept_Error_Amount_Datas
	{
		/// <summary>
		/// 理由 
		/// </summary>
		public String detail { get; set; }
		/// <summary>
		/// 配布数量 
		/// </summary>
		public int? amount { get; set; }
		/// <summary>
		/// ミッションID 
		/// </summary>
		public int? mission_id { get; set; }

		public Accept_Error_Amount_Datas ()
		{
		}
	}
}
