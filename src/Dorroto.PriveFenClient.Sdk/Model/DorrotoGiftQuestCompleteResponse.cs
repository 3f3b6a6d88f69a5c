using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using UnityEngine;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエストクリア
	/// </summary>
	public class DorrotoGiftQuestCompleteResponse : ResponseBody
	{
		/// <summary>
		/// Maps the reply's "result" object. The helper properties below read through it without a
		/// null check, so they only work once a reply with a non-null result has been deserialized.
		/// The nested types mirror the JSON tree key for key, and property names act as the keys,
		/// so renaming one (befoer included) stops it being filled. Player and pet data arrive as
		/// before/after pairs, plus a matrix list of per-rank (player) or per-level (pet)
		/// experience figures taken before the gain.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftQuestCompleteResultData result;

		/// <summary>
		/// True only when bonus_quest_encounter is above zero. For example, 1 gives true, while 0
		/// or any negative value gives false.
		/// </summary>
		public bool IsBonusQuestEncount
		{
			get
			{
				// If the field is absent from the reply, .Value throws InvalidOperationException,
				// so a missing flag fails here instead of reading as false.
				return result.bonus_quest_encounter.Value > 0;
			}
		}

		/// <summary>
		/// Passes the banner string through unchanged. It is null when the reply carries no banner,
		/// and nothing here substitutes a default.
		/// </summary>
		public string BonusQuestBannerUrl
		{
			get
			{
				return result.bonus_quest_banner;
			}
		}

		/// <summary>
		/// Unlike the banner, this has no null fallback. If bonus_quest_remain_time is absent from
		/// the reply, the getter throws through .Value.
		/// </summary>
		public int BonusQuestRemainTime
		{
			get
			{
				return result.bonus_quest_remain_time.Value;
			}
		}

		/// <summary>
		/// Uses bonus_quest_type exactly as received as the key into
		/// Constants.BonusQuestTypeDictonary. Nothing is trimmed or checked for null, so the string
		/// must be one the lookup already holds.
		/// </summary>
		public Constants.BonusQuestTypeNum BonusQuestType
		{
			get
			{
				return Constants.BonusQuestTypeDictonary[result.bonus_quest_type];
			}
		}

	}

	/// <summary>
	/// クエストクリア
	/// </summary>
	public class DorrotoGiftQuestCompleteResultData
	{
		/// <summary>
		/// ボーナスクエストかどうか
		/// </summary>
		public int?  bonus_quest_encounter { get; set; }

		/// <summary>
		/// バナーurl
		/// </summary>
		public string  bonus_quest_banner { get; set; }

		/// <summary>
		/// イベント終了時間から取得
		/// </summary>
		public int?  bonus_quest_remain_time { get; set; }

		/// <summary>
		/// ボーナスクエスト種類
		/// </summary>
		public string  bonus_quest_type { get; set; }

		/// <summary>
		/// 獲得ゴールド
		/// </summary>
		public int?  gold { get; set; }
		
		/// <summary>
		/// 経験値
		/// </summary>
		public GiftQuestComplete_Experience  experience { get; set; }
		
		/// <summary>
		/// item
		/// </summary>
		public GiftQuestComplete_Item  item { get; set; }
		
		/// <summary>
		/// クリアボーナス
		/// </summary>
		public List<GiftQuestComplete_Clear_Bonus>  clear_bonus { get; set; }
		
		/// <summary>
		/// 制限報酬
		/// </summary>
		public List<GiftQuestComplete_Limit_Bonus>  limit_bonus { get; set; }
		
		/// <summary>
		/// ドロップボーナス
		/// </summary>
		public List<GiftQuestComplete_Drop_Bonus>  drop_bonus { get; set; }
	}
	
	/// <summary>
	/// 経験値
	/// </summary>
	public class GiftQuestComplete_Experience
	{
		/// <summary>
		/// ユーザーのペットの経験値情報
		/// </summary>
		public List<GiftQuestComplete_Experience_Pawn>  pawn { get; set; }
		
		/// <summary>
		/// プレイヤー
		/// </summary>
		public GiftQuestComplete_Player  player { get; set; }
	}
	
	/// <summary>
	/// 経験値
	/// </summary>
	public class GiftQuestComplete_Experience_Pawn
	{
		/// <summary>
		/// id
		/// </summary>
		public int?  id { get; set; }
		
		/// <summary>
		/// ユーザーのペットのID
		/// </summary>
		public int?  user_pawn_id { get; set; }
		
		/// <summary>
		/// ペットのマスタデータID
		/// </summary>
		public int?  pawn_id { get; set; }
		
		/// <summary>
		/// レベルが上がっていればtrue
		/// </summary>
		public bool?  level_up { get; set; }
		
		/// <summary>
		/// 経験値Data
		/// </summary>
		public GiftQuestComplete_Experience_Before_After  experience { get; set; }
		
		/// <summary>
		/// level data
		/// </summary>
		public GiftQuestComplete_Level_Before_After  level { get; set; }
		
		/// <summary>
		/// 限界突破率data
		/// </summary>
		public GiftQuestComplete_Limite_Rate_Before_After  limit_rate { get; set; }
		
		/// <summary>
		/// 経験値加算前の、プレイヤーのペット情報
		/// </summary>
		public UserBox_UserPawn_TableJson  befoer { get; set; }
		
		/// <summary>
		/// 経験値加算後の、プレイヤーのペット情報
		/// </summary>
		public GiftQuestComplete_Experience_Pawn_After  after { get; set; }
		
		/// <summary>
		/// limit100
		/// </summary>
		public GiftQuestComplete_Limit100  limit100 { get; set; }
		
		/// <summary>
		/// 加算前の、ペットのランク別情報の配列
		/// </summary>
		public List<GiftQuestComplete_Pawn_Matrix>  matrix { get; set; }
	}
	
	/// <summary>
	/// 経験値data
	/// </summary>
	public class GiftQuestComplete_Experience_Before_After
	{
		/// <summary>
		/// 加算前
		/// </summary>
		public int?  before { get; set; }
		
		/// <summary>
		/// 加算後
		/// </summary>
		public int?  after { get; set; }
	}
	
	/// <summary>
	/// レベルdata
	/// </summary>
	public class GiftQuestComplete_Level_Before_After
	{
		/// <summary>
		/// 加算前
		/// </summary>
		public int?  before { get; set; }
		
		/// <summary>
		/// 加算後
		/// </summary>
		public int?  after { get; set; }
	}
	
	/// <summary>
	/// 限界突破率data
	/// </summary>
	public class GiftQuestComplete_Limite_Rate_Before_After
	{
		/// <summary>
		/// 加算前
		/// </summary>
		public int?  before { get; set; }
		
		/// <summary>
		/// 加算後
		/// </summary>
		public int?  after { get; set; }
	}
	
	/// <summary>
	/// 経験値加算後の、プレイヤーのペット情報
	/// </summary>
	public class GiftQuestComplete_Experience_Pawn_After
	{
		/// <summary>
		/// ペットの経験値
		/// </summary>
		public int?  experience { get; set; }
		
		/// <summary>
		/// ペットのレベル
		/// </summary>
		public int?  level { get; set; }
	}
	
	/// <summary>
	/// limit100
	/// </summary>
	public class GiftQuestComplete_Limit100
	{
		/// <summary>
		/// 名前
		/// </summary>
		public string  name { get; set; }
		
		/// <summary>
		/// 画像関連
		/// </summary>
		public GiftQuestComplete_Limit100_Image  image { get; set; }
	}
	
	/// <summary>
	/// 画像関連
	/// </summary>
	public class GiftQuestComplete_Limit100_Image
	{
		/// <summary>
		/// アイコン画像
		/// </summary>
		public GiftQuestComplete_Limit100_Image_Icon  icon { get; set; }
		
		/// <summary>
		/// メイン画像
		/// </summary>
		public GiftQuestComplete_Limit100_Image_Main  main { get; set; }
	}
	
	/// <summary>
	/// アイコン画像
	/// </summary>
	public class GiftQuestComplete_Limit100_Image_Icon
	{
		/// <summary>
		/// URL
		/// </summary>
		public string  url { get; set; }
	}
	
	/// <summary>
	/// メイン画像
	/// </summary>
	public class GiftQuestComplete_Limit100_Image_Main
	{
		/// <summary>
		/// URL
		/// </summary>
		public string  url { get; set; }
	}
	
	/// <summary>
	/// 加算前の、ペットのランク別情報の配列
	/// </summary>
	public class GiftQuestComplete_Pawn_Matrix
	{
		/// <summary>
		/// ランク
		/// </summary>
		public int?  level { get; set; }
		
		/// <summary>
		/// ペットの経験値
		/// </summary>
		public int?  experience { get; set; }
	}
	
	/// <summary>
	/// プレイヤー
	/// </summary>
	public class GiftQuestComplete_Player
	{
		/// <summary>
		/// beforeプレイヤー情報
		/// </summary>
		public User_UserData_TableJson  before { get; set; }
		
		/// <summary>
		/// afterプレイヤー情報
		/// </summary>
		public GiftQuestComplete_Player_After  after { get; set; }
		
		/// <summary>
		/// プレイヤーランクがアップしていたらtrue
		/// </summary>
		public bool?  rank_up { get; set; }
		
		/// <summary>
		/// 経験値
		/// </summary>
		public GiftQuestComplete_Player_Experience  experience { get; set; }
		
		/// <summary>
		/// プレイヤーのランク
		/// </summary>
		public GiftQuestComplete_Player_Rank  rank { get; set; }
		
		/// <summary>
		/// プレイヤー情報
		/// </summary>
		public GiftQuestComplete_Player_Data  data { get; set; }
		
		/// <summary>
		/// 加算前の、プレイヤーのランク別情報の配列
		/// </summary>
		public List<GiftQuestComplete_Player_Matrix>  matrix { get; set; }
	}
	
	/// <summary>
	/// afterプレイヤー情報
	/// </summary>
	public class GiftQuestComplete_Player_After
	{
		/// <summary>
		/// 経験値
		/// </summary>
		public int?  experience { get; set; }
		
		/// <summary>
		/// プレイヤーのランク
		/// </summary>
		public int?  rank { get; set; }
		
		/// <summary>
		/// スタミナMax
		/// </summary>
		public int?  stamina_max { get; set; }
		
		/// <summary>
		/// スタミナ
		/// </summary>
		public int?  stamina { get; set; }
		
		/// <summary>
		/// BP
		/// </summary>
		public int?  bp { get; set; }
		
		/// <summary>
		/// スフィア最大所持数
		/// </summary>
		public int?  sphere_max { get; set; }
		
		/// <summary>
		/// 回復時刻/スタミナ
		/// </summary>
		public long?  recovered_at { get; set; }
		
		/// <summary>
		/// コスト
		/// </summary>
		public int?  capacity_cost { get; set; }
		
		/// <summary>
		/// フレンド上限
		/// </summary>
		public int?  capacity_friend { get; set; }
	}
	
	/// <summary>
	/// 経験値
	/// </summary>
	public class GiftQuestComplete_Player_Experience
	{
		/// <summary>
		/// 加算前
		/// </summary>
		public int?  before { get; set; }
		
		/// <summary>
		/// 加算後
		/// </summary>
		public int?  after { get; set; }
	}
	
	/// <summary>
	/// プレイヤーのランク
	/// </summary>
	public class GiftQuestComplete_Player_Rank
	{
		/// <summary>
		/// 加算前
		/// </summary>
		public int?  before { get; set; }
		
		/// <summary>
		/// 加算後
		/// </summary>
		public int?  after { get; set; }
	}
	
	/// <summary>
	/// プレイヤー情報
	/// </summary>
	public class GiftQuestComplete_Player_Data
	{
		/// <summary>
		/// 経験値
		/// </summary>
		public int?  experience { get; set; }
		
		/// <summary>
		/// プレイヤーのランク
		/// </summary>
		public int?  rank { get; set; }
		
		/// <summary>
		/// スタミナMax
		/// </summary>
		public int?  stamina_max { get; set; }
		
		/// <summary>
		/// スタミナ
		/// </summary>
		public int?  stamina { get; set; }
		
		/// <summary>
		/// BP
		/// </summary>
		public int?  bp { get; set; }
		
		/// <summary>
		/// スフィア最大所持数
		/// </summary>
		public int?  sphere_max { get; set; }
		
		/// <summary>
		/// 回復時刻/スタミナ
		/// </summary>
		public long?  recovered_at { get; set; }
		
		/// <summary>
		/// コスト
		/// </summary>
		public int?  capacity_cost { get; set; }
		
		/// <summary>
		/// フレンド上限
		/// </summary>
		public int?  capacity_friend { get; set; }
	}
	
	/// <summary>
	/// 加算前の、プレイヤーのランク別情報の配列
	/// </summary>
	public class GiftQuestComplete_Player_Matrix
	{
		/// <summary>
		/// ランク
		/// </summary>
		public int?  rank { get; set; }
		
		/// <summary>
		/// 経験値
		/// </summary>
		public int?  experience { get; set; }
	}
	
	/// <summary>
	/// item
	/// </summary>
	public class GiftQuestComplete_Item
	{
		/// <summary>
		/// ゲットペット内部ID
		/// </summary>
		public List<int?>  pawn { get; set; }
		
		/// <summary>
		/// ゲットスフィア内部ID
		/// </summary>
		public List<int?>  sphere { get; set; }
		
		/// <summary>
		/// ゲットチケット
		/// </summary>
		public List<int?>  coupon { get; set; }
	}
	
	/// <summary>
	/// クリアボーナス
	/// </summary>
	public class GiftQuestComplete_Clear_Bonus
	{
		/// <summary>
		/// 種別
		/// </summary>
		public string  type { get; set; }
		
		/// <summary>
		/// アイテム量
		/// </summary>
		public int?  amount { get; set; }
		
		/// <summary>
		/// アイテムID
		/// </summary>
		public int?  item_id { get; set; }
		
		/// <summary>
		/// レベル
		/// </summary>
		public int?  level { get; set; }
		
		/// <summary>
		/// gold
		/// </summary>
		public GiftQuestComplete_Bonus_Gold  gold { get; set; }
		
		/// <summary>
		/// crystal
		/// </summary>
		public GiftQuestComplete_Bonus_Crystal  crystal { get; set; }
		
		/// <summary>
		/// pawn
		/// </summary>
		public Game_Pawn_TableJson  pawn { get; set; }
		
		/// <summary>
		/// sphere
		/// </summary>
		public Game_Sphere_TableJson  sphere { get; set; }
	}
	
	/// <summary>
	/// gold
	/// </summary>
	public class GiftQuestComplete_Bonus_Gold
	{
		/// <summary>
		/// 名前
		/// </summary>
		public string  name { get; set; }
	}
	
	/// <summary>
	/// crystal
	/// </summary>
	public class GiftQuestComplete_Bonus_Crystal
	{
		/// <summary>
		/// 名前
		/// </summary>
		public string  name { get; set; }
	}
	
	/// <summary>
	/// 制限報酬
	/// </summary>
	public class GiftQuestComplete_Limit_Bonus
	{
		/// <summary>
		/// ボーナスドロップ率
		/// </summary>
		public int?  rate { get; set; }
		
		/// <summary>
		/// 種別
		/// </summary>
		public string  type { get; set; }
		
		/// <summary>
		/// アイテム量
		/// </summary>
		public int?  amount { get; set; }
		
		/// <summary>
		/// アイテムid
		/// </summary>
		public int?  item_id { get; set; }
		
		/// <summary>
		/// レベル
		/// </summary>
		public int?  level { get; set; }
		
		/// <summary>
		/// gold
		/// </summary>
		public GiftQuestComplete_Bonus_Gold  gold { get; set; }
		
		/// <summary>
		/// crystal
		/// </summary>
		public GiftQuestComplete_Bonus_Crystal  crystal { get; set; }
		
		/// <summary>
		/// pawn
		/// </summary>
		public Game_Pawn_TableJson  pawn { get; set; }
		
		/// <summary>
		/// sphere
		/// </summary>
		public Game_Sphere_TableJson  sphere { get; set; }
	}
	
	/// <summary>
	/// ドロップボーナス
	/// </summary>
	public class GiftQuestComplete_Drop_Bonus
	{
		/// <summary>
		/// アイテム量
		/// </summary>
		public int?  amount { get; set; }
		
		/// <summary>
		/// レベル
		/// </summary>
		public int?  level { get; set; }
		
		/// <summary>
		/// アイテムid
		/// </summary>
		public int?  item_id { get; set; }
		
		/// <summary>
		/// ボーナスドロップ率
		/// </summary>
		public int?  rate { get; set; }
		
		/// <summary>
		/// 種別
		/// </summary>
		public string  type { get; set; }
		
		/// <summary>
		/// gold
		/// </summary>
		public GiftQuestComplete_Bonus_Gold  gold { get; set; }
		
		/// <summary>
		/// crystal
		/// </summary>
		public GiftQuestComplete_Bonus_Crystal  crystal { get; set; }
		
		/// <summary>
		/// pawn
		/// </summary>
		public Game_Pawn_TableJson  pawn { get; set; }
		
		/// <summary>
		/// sphere
		/// </summary>
		public Game_Sphere_TableJson  sphere { get; set; }
	}
}
