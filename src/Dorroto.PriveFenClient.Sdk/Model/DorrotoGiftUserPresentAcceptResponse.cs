/*
 * Wraps the reply to accepting presents and adds summary getters over its result. Gold, crystal
 * and bp totals fall back to 0 when the server omits them. The sphere, pawn and coupon lists come
 * back as they are, and their counts read 0 when a list is missing. The error getters read
 * result.error, either summing amounts per currency or listing the item_id of each failed pawn or
 * sphere. Every getter dereferences result, so result must be filled before any getter is read.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class DorrotoGiftUserPresentAcceptResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		/// <summary>
		/// A missing gold value reads as 0 rather than throwing; SumCrystal and SumBp follow the
		/// same rule.
		/// </summary>
		public Int32 SumGold
		{
			get {
				if(!result.gold.HasValue)
				{
					return 0;
				}
				else
				{
					return result.gold.Value;
				}
			}
		}
		
		public Int32 SumCrystal
		{
			get {
				if(!result.crystal.HasValue)
				{
					return 0;
				}
				else
				{
					return result.crystal.Value;
				}
			}
		}
		
		public Int32 SumBp
		{
			get {
				if(!result.bp.HasValue)
				{
					return 0;
				}
				else
				{
					return result.bp.Value;
				}
			}
		}
		
		/// <summary>
		/// Reads 0 both for a missing list and for an empty one; SphereList tells these cases apart
		/// by returning null when the list is missing.
		/// </summary>
		public Int32 SphereCount
		{
			get {
				if(result.sphere == null)
				{
					return 0;
				}
				else
				{
					return result.sphere.Count;
				}
			}
		}
		
		/// <summary>
		/// Hands back the same list object held in result, so changes to it show up in
		/// result.sphere; PawnList and CouponList behave alike.
		/// </summary>
		public List<Item_Accept_Id> SphereList
		{
			get {
				if(result.sphere == null)
				{
					return null;
				}
				else
				{
					return result.sphere;
				}
			}
		}
		
		
		public Int32 CouponCount
		{
			get {
				if(result.coupon == null)
				{
					return 0;
				}
				else
				{
					return result.coupon.Count;
				}
			}
		}
		
		public List<Coupon_Data_Detail> CouponList
		{
			get {
				if(result.coupon == null)
				{
					return null;
				}
				else
				{
					return result.coupon;
				}
			}
		}
		
		public Int32 PawnCount
		{
			get {
				if(result.pawn == null)
				{
					return 0;
				}
				else
				{
					return result.pawn.Count;
				}
			}
		}
		
		public List<Item_Accept_Id> PawnList
		{
			get {
				if(result.pawn == null)
				{
					return null;
				}
				else 
				{
					return result.pawn;
				}
			}
		}
		
		/// <summary>
		/// Adds amount over the gold error entries, so amounts 30 and 20 give 50. Each entry's
		/// amount must be set, because .Value throws on null. Gives 0 when error or its gold list
		/// is missing.
		/// </summary>
		public Int32 ErrorSumGold
		{
			get {
				if(result.error == null || result.error.gold == null)
				{
					return 0;
				}
				else
				{
					return result.error.gold.Sum(c => c.amount.Value);
				}
			}
		}
		
		public Int32 ErrorSumCrystal
		{
			get {
				if(result.error == null || result.error.crystal == null)
				{
					return 0;
				}
				else
				{
					return result.error.crystal.Sum(c => c.amount.Value);
				}
			}
		}
		
		public Int32 ErrorSumBp
		{
			get {
				if(result.error == null || result.error.bp == null)
				{
					return 0;
				}
				else
				{
					return result.error.bp.Sum(c => c.amount.Value);
				}
			}
		}
		
		public Int32 ErrorPawnCount
		{
			get {
				if(result.error == null || result.error.pawn == null)
				{
					return 0;
				}
				else
				{
					return result.error.pawn.Count;
				}
			}
		}
		
		/// <summary>
		/// Projects each pawn error entry to its item_id in a new list, keeping nulls and
		/// duplicates; returns null when error or its pawn list is missing.
		/// </summary>
		public List<Int32?> ErrorPawnList
		{
			get {
				if(result.error == null || result.error.pawn == null)
				{
					return null;
				}
				else
				{
					return result.error.pawn.Select(c => c.item_id).ToList();
				}
			}
		}
		
		public Int32 ErrorSphereCount
		{
			get {
				if(result.error == null || result.error.sphere == null)
				{
					return 0;
				}
				else
				{
					return result.error.sphere.Count;
				}
			}
		}
		
		public List<Int32?> ErrorSphereList
		{
			get {
				if(result.error == null || result.error.sphere == null)
				{
					return null;
				}
				else
				{
					return result.error.sphere.Select(c => c.item_id).ToList();
				}
			}
		}
		
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPresentAcceptResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
