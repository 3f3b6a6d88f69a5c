/*
 * Turns a battle bonus record into a typed drop. The record's type string selects a BonusType and
 * sets the general drop flag plus one per-type flag. amount, itemId and level are copied only for
 * the types that use them, and missing values become 0. A null record, an empty type or an unknown
 * type leaves type NONE and IsDrop false.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	[Serializable]
	public class DropBonusData
	{
		public BonusType type;
		public int amount;
		public int itemId;
		public int level;

		bool isDrop = false;

		bool isDropGold = false;
		bool isDropCrystal = false;
		bool isDropPawn = false;
		bool isDropSphere = false;
		bool isDropCoupon = false;

		static Dictionary<String, int> buz;

		/// <summary>
		/// コンストラクタ(初期データ設定)
		/// </summary>
		public DropBonusData()
		{
			type = BonusType.NONE;
			amount = 0;
			itemId = 0;
			level = 0;
		}

		/// <summary>
		/// コンストラクタ(ボーナス情報からデータを設定)
		/// </summary>
		/// <param name="bonus">ボーナス情報</param>
		public DropBonusData( Game_PoolForBattle_Bonus_TableJson bonus )
		{
			type = BonusType.NONE;
			amount = 0;
			itemId = 0;
			level = 0;

			// A null bonus or an empty type leaves the NONE defaults set above.
			if( bonus == null || string.IsNullOrEmpty( bonus.type ) )
			{
				return;
			}

			switch( bonus.type )
			{
			case "gold":
				type = BonusType.GOLD;
				amount = bonus.amount.HasValue == true ? bonus.amount.Value : 0;
				isDrop = true;
				isDropGold = true;
				break;
			case "crystal":
				type = BonusType.CRYSTAL;
				amount = bonus.amount.HasValue == true ? bonus.amount.Value : 0;
				isDrop = true;
				isDropCrystal = true;
				break;
			case "pawn":
				type = BonusType.PAWN;
				amount = bonus.amount.HasValue == true ? bonus.amount.Value : 0;
				// Only pawn drops carry a level; pawn and sphere drops carry an item id.
				itemId = bonus.item_id.HasValue == true ? bonus.item_id.Value : 0;
				level = bonus.level.HasValue == true ? bonus.level.Value : 0;
				isDrop = true;
				isDropPawn = true;
				break;
			case "sphere":
				type = BonusType.SPHERE;
				amount = bonus.amount.HasValue == true ? bonus.amount.Value : 0;
				itemId = bonus.item_id.HasValue == true ? bonus.item_id.Value : 0;
				isDrop = true;
				isDropSphere = true;
				break;
			case "coupon":
				type = BonusType.COUPON;
				amount = bonus.amount.HasValue == true ? bonus.amount.Value : 0;
				isDrop = true;
				isDropCoupon = true;
				break;
			// An unknown type string leaves every flag false, so the object reports no drop.
			default:
				break;
			}
		}

		/// <summary>
		/// ドロップしているか確認
		/// </summary>
		/// <returns><c>true</c>, if drop was ised, <c>false</c> otherwise.</returns>
		public bool IsDrop()
		{
			return isDrop;
		}

		public bool IsDropBonusType( BonusType type )
		{
			// NONE and any other value fall through to false, and only the type matched in the
			// constructor returns true.
			switch(type){
			case BonusType.GOLD:
				return isDropGold;
			case BonusType.CRYSTAL:
				return isDropCrystal;
			case BonusType.PAWN:
				return isDropPawn;
			case BonusType.SPHERE:
				return isDropSphere;
			case BonusType.COUPON:
				return isDropCoupon;
			}

			return false;
		}
	}
}
