/*
 * Plain data holders describe records for coupons, encounters, episodes, friends, gacha draws,
 * gift ranks, notices, bonuses, missions, multiplay history, pawns, battle pools and presents.
 * None of the classes has behaviour: each has only an empty constructor and public get/set
 * properties. The classes nest into object graphs, so one gacha record reaches its rate table,
 * pickup pawns and their skills through properties. Value-type members are declared Nullable, so
 * an unset number or flag reads as null rather than 0 or false. Callers must null-check every link
 * of a chain before reading through it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model {
	/// <summary>
	/// A coupon campaign item holds its identifiers, display texts, image fields and timestamps.
	/// Its stock counts sit in a separate nested object that may be null.
	/// </summary>
	public class Coupon_Campaign_Item_TableJson {
		/// <summary>
		/// The empty constructor sets nothing, so every member starts at its default: null for the
		/// Nullable numbers and flags, strings, lists, dictionaries and nested objects alike.
		/// </summary>
		public Coupon_Campaign_Item_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  campaign_id { get; set; }
   		public System.Nullable<int>  merchant_id { get; set; }
   		public string store_name { get; set; }
   		public string product_code { get; set; }
   		public string coupon_name { get; set; }
   		public string display_type { get; set; }
   		public string campaign_name_merchant { get; set; }
   		/// <summary>
   		/// A Nullable bool has three states, so the test chosen decides how a missing value counts.
   		/// For example, is_active == true is false when the value is null, while is_active != false
   		/// is true when it is null.
   		/// </summary>
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<int>  image_version { get; set; }
   		public string image_format { get; set; }
   		public string image_url { get; set; }
		/// <summary>
		/// Because stock is a reference that starts null, item.stock.used throws a
		/// NullReferenceException when no stock object was assigned. item.stock?.used yields null
		/// instead.
		/// </summary>
		public Coupon_Campaign_Item_Stock_TableJson stock { get; set; }
	}
	/// <summary>
	/// 在庫 :
	/// </summary>
	public class Coupon_Campaign_Item_Stock_TableJson {
		public Coupon_Campaign_Item_Stock_TableJson(){
		}
   		/// <summary>
   		/// Each count is separately nullable, and nothing here enforces a relation between them.
   		/// Code that adds or compares them must decide what a null count means, for example
   		/// all.GetValueOrDefault() turns null into 0.
   		/// </summary>
   		public System.Nullable<int>  all { get; set; }
   		public System.Nullable<int>  allocatable { get; set; }
   		public System.Nullable<int>  reserved { get; set; }
   		public System.Nullable<int>  allocated { get; set; }
   		public System.Nullable<int>  used { get; set; }
   		public System.Nullable<int>  expired { get; set; }
	}
	/// <summary>
	/// A coupon record carries its own code, key, owner keys and lifecycle timestamps. It also
	/// repeats the display members of the campaign item: store, product, name, type, merchant
	/// campaign name, active flag and image fields.
	/// </summary>
	public class Coupon_Coupon_TableJson {
		public Coupon_Coupon_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  campaign_item_id { get; set; }
   		public System.Nullable<int>  campaign_id { get; set; }
   		public System.Nullable<int>  merchant_id { get; set; }
   		public string coupon_code { get; set; }
   		public string coupon_key { get; set; }
   		/// <summary>
   		/// is_available is a separate member from is_active further down. The two flags are stored
   		/// independently and can disagree, so code must pick the one it means.
   		/// </summary>
   		public System.Nullable<bool>  is_available { get; set; }
   		public string account_key { get; set; }
   		public string service_key { get; set; }
   		/// <summary>
   		/// Every timestamp is a Nullable long. A lifecycle step that has not been set reads as
   		/// null, and comparing null with a number using &lt; or &gt; gives false in C#, so
   		/// null-checks belong before such comparisons.
   		/// </summary>
   		public System.Nullable<long>  start_at { get; set; }
   		public System.Nullable<long>  until_at { get; set; }
   		public System.Nullable<long>  allocated_at { get; set; }
   		public System.Nullable<long>  used_at { get; set; }
   		public System.Nullable<long>  expired_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
		/// <summary>
		/// The members from store_name onward match Coupon_Campaign_Item_TableJson by name and
		/// type. Code that fills one shape from the other can assign them one-to-one, but it has no
		/// stock member to fill.
		/// </summary>
		public string store_name { get; set; }
   		public string product_code { get; set; }
   		public string coupon_name { get; set; }
   		public string display_type { get; set; }
		public string campaign_name_merchant { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<int>  image_version { get; set; }
   		public string image_format { get; set; }
   		public string image_url { get; set; }
	}
	/// <summary>
	/// 遭遇テーブル
	/// </summary>
	public class Encounter_TableJson {
		public Encounter_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  raid_event_id { get; set; }
   		public System.Nullable<int>  user_id { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
		/// <summary>
		/// data is typed Encounter_DataJson, while the summary below uses
		/// Encounter_summary_DataJson. Code that handles both must not treat the two data members
		/// as one type.
		/// </summary>
		public Encounter_DataJson data { get; set; }
   		public System.Nullable<long>  end_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
   		/// <summary>
   		/// rescue_all and rescue_active are independent nullable counts. A null in either must be
   		/// handled before arithmetic: rescue_all - rescue_active is null if either side is null.
   		/// </summary>
   		public System.Nullable<int>  rescue_all { get; set; }
   		public System.Nullable<int>  rescue_active { get; set; }
	}
	/// <summary>
	/// 遭遇結果テーブル
	/// </summary>
	public class EncounterSummary_TableJson {
		public EncounterSummary_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  encounter_id { get; set; }
   		public System.Nullable<int>  user_id { get; set; }
		/// <summary>
		/// A summary links back to an encounter only through the number encounter_id. It holds no
		/// Encounter_TableJson reference, so the encounter must be found separately by that id.
		/// </summary>
		public Encounter_summary_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
	}
	/// <summary>
	/// An episode record carries several numbering members (story_no, no, episode_no), each
	/// nullable and unrelated in code. It also holds a stage list, a banner image URL and a nested
	/// play status.
	/// </summary>
	public class Game_Episode_TableJson {
		public Game_Episode_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  story_no { get; set; }
   		public System.Nullable<int>  no { get; set; }
   		public System.Nullable<int>  episode_no { get; set; }
   		public string name { get; set; }
   		public System.Nullable<bool>  is_bonus { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
   		public System.Nullable<long>  start_at { get; set; }
   		public System.Nullable<long>  end_at { get; set; }
   		public string description { get; set; }
		public Episode_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		/// <summary>
		/// stage starts null, not empty. foreach over it throws when it is unset, so loops should
		/// guard with stage != null or iterate stage ?? new List&lt;Game_Quest_TableJson&gt;().
		/// </summary>
		public List<Game_Quest_TableJson> stage { get; set; }
   		public string image_banner_url { get; set; }
		/// <summary>
		/// The play status flags are each nullable. An episode with no play_status object and one
		/// whose flags are all null both need handling before reading is_clear or remain_time.
		/// </summary>
		public Game_Episode_Play_status_TableJson play_status { get; set; }
	}
	public class Game_Episode_Play_status_TableJson {
		public Game_Episode_Play_status_TableJson(){
		}
   		public System.Nullable<bool>  is_new { get; set; }
   		public System.Nullable<bool>  is_clear { get; set; }
   		public System.Nullable<bool>  is_valid { get; set; }
   		public System.Nullable<bool>  is_endless { get; set; }
   		/// <summary>
   		/// remain_time is a Nullable int with no unit stated in code. remain_time ?? 0 gives 0 both
   		/// for a true zero and for a missing value, which loses that difference.
   		/// </summary>
   		public System.Nullable<int>  remain_time { get; set; }
	}
	public class User_Box_Friend_TableJson {
		public User_Box_Friend_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  user_id { get; set; }
   		public System.Nullable<int>  user_id_to { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
		/// <summary>
		/// The friend entry embeds a User_User_TableJson record next to the two user ids. Nothing
		/// ties user_data to either id, so code must not assume which user it describes.
		/// </summary>
		public User_User_TableJson user_data { get; set; }
	}
	/// <summary>
	/// フレンド申請
	/// </summary>
	public class FriendRequest_TableJson {
		public FriendRequest_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  user_id_from { get; set; }
   		public System.Nullable<int>  user_id_to { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_denied { get; set; }
   		public System.Nullable<bool>  is_canceled { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		/// <summary>
		/// Like User_Box_Friend_TableJson, a request embeds user_data next to its from and to ids.
		/// The three flags is_active, is_denied and is_canceled are stored separately rather than
		/// as one state value.
		/// </summary>
		public User_User_TableJson user_data { get; set; }
	}
	/// <summary>
	/// A gacha record groups settings, timing, a nested info rate table, bonus and limited-term
	/// objects, an image object and two pickup lists. Each nested member may be null on its own.
	/// </summary>
	public class Gacha_Gacha_TableJson {
		public Gacha_Gacha_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
   		public string type { get; set; }
   		public string category { get; set; }
   		public System.Nullable<int>  amount { get; set; }
   		public System.Nullable<int>  amount10 { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
		public Gacha_DataJson data { get; set; }
   		public string memo { get; set; }
   		public System.Nullable<long>  start_at { get; set; }
   		public System.Nullable<long>  end_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		/// <summary>
		/// The rate table is two levels deep. With gacha.info.rate[0].pawns[0], a null info, a null
		/// rate list, an empty list or a null pawns list each stops the read, so a guarded form is
		/// gacha.info?.rate?.FirstOrDefault()?.pawns.
		/// </summary>
		public Gacha_Gacha_Info_TableJson info { get; set; }
   		public System.Nullable<bool>  can_normal { get; set; }
   		public System.Nullable<int>  normal_remain_time { get; set; }
		public Gacha_Gacha_Bonus_TableJson bonus { get; set; }
		public Gacha_Gacha_Limited_term_TableJson limited_term { get; set; }
		public Gacha_Gacha_Image_TableJson image { get; set; }
		/// <summary>
		/// pickup_pawn and pickup_pawn_skill are two separate lists, and nothing here keeps them
		/// the same length or order. Pairing them by index assumes a rule the class does not
		/// enforce.
		/// </summary>
		public List<Game_Pawn_TableJson> pickup_pawn { get; set; }
		public List<Gacha_Gacha_Pickup_pawn_skill_TableJson> pickup_pawn_skill { get; set; }
	}
	public class Gacha_Gacha_Info_TableJson {
		public Gacha_Gacha_Info_TableJson(){
		}
		/// <summary>
		/// Each rate entry pairs a rarity with a percentage and lists the pawns inside that rarity,
		/// each with its own percentage.
		/// </summary>
		public List<Gacha_Gacha_Info_Rate_TableJson> rate { get; set; }
	}
	public class Gacha_Gacha_Info_Rate_TableJson {
		public Gacha_Gacha_Info_Rate_TableJson(){
		}
   		public System.Nullable<int>  rarity { get; set; }
   		/// <summary>
   		/// percentage is a whole-number Nullable int. Summing entries with rate.Sum(r =&gt;
   		/// r.percentage ?? 0) counts a missing percentage as 0, and nothing in code checks what the
   		/// total reaches.
   		/// </summary>
   		public System.Nullable<int>  percentage { get; set; }
		public List<Gacha_Gacha_Info_Rate_Pawns_TableJson> pawns { get; set; }
	}
	public class Gacha_Gacha_Info_Rate_Pawns_TableJson {
		public Gacha_Gacha_Info_Rate_Pawns_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
   		public System.Nullable<int>  percentage { get; set; }
	}
	public class Gacha_Gacha_Bonus_TableJson {
		public Gacha_Gacha_Bonus_TableJson(){
		}
   		/// <summary>
   		/// term is a Nullable bool beside the counts. Reading count when term is null or false is
   		/// up to the caller; the class does not clear count in that case.
   		/// </summary>
   		public System.Nullable<bool>  term { get; set; }
   		public System.Nullable<int>  count { get; set; }
   		public System.Nullable<int>  count10 { get; set; }
	}
	public class Gacha_Gacha_Limited_term_TableJson {
		public Gacha_Gacha_Limited_term_TableJson(){
		}
   		public System.Nullable<bool>  term { get; set; }
   		public System.Nullable<int>  remain_time { get; set; }
	}
	public class Gacha_Gacha_Image_TableJson {
		public Gacha_Gacha_Image_TableJson(){
		}
		public Gacha_Gacha_Image_Main_TableJson main { get; set; }
	}
	public class Gacha_Gacha_Image_Main_TableJson {
		public Gacha_Gacha_Image_Main_TableJson(){
		}
   		public string url { get; set; }
	}
	public class Gacha_Gacha_Pickup_pawn_skill_TableJson {
		public Gacha_Gacha_Pickup_pawn_skill_TableJson(){
		}
		public Gacha_Gacha_Pickup_pawn_skill_Normal_TableJson normal { get; set; }
		public Gacha_Gacha_Pickup_pawn_skill_Leader_TableJson leader { get; set; }
	}
	public class Gacha_Gacha_Pickup_pawn_skill_Normal_TableJson {
		public Gacha_Gacha_Pickup_pawn_skill_Normal_TableJson(){
		}
		/// <summary>
		/// The normal and leader wrappers each hold only a Game_Skill_TableJson. The pawn skill
		/// classes further down also carry a skill group, and the leader one a condition.
		/// </summary>
		public Game_Skill_TableJson skill { get; set; }
	}
	public class Gacha_Gacha_Pickup_pawn_skill_Leader_TableJson {
		public Gacha_Gacha_Pickup_pawn_skill_Leader_TableJson(){
		}
		public Game_Skill_TableJson skill { get; set; }
	}
	/// <summary>
	/// 抽選デッキ
	/// </summary>
	public class Gacha_GachaDeck_TableJson {
		public Gacha_GachaDeck_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
		/// <summary>
		/// A deck record keeps its content in a Gacha_deck_DataJson object beside its name and
		/// timestamps.
		/// </summary>
		public Gacha_deck_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  update_at { get; set; }
	}
	/// <summary>
	/// The gift rank settings pair a threshold object with a privilege object. The privilege object
	/// nests one small object per benefit.
	/// </summary>
	public class Util_Settings_GiftRank_TableJson {
		public Util_Settings_GiftRank_TableJson(){
		}
		public Util_Settings_GiftRank_Gift_rank_TableJson gift_rank { get; set; }
		public Util_Settings_GiftRank_Privilege_TableJson privilege { get; set; }
	}
	public class Util_Settings_GiftRank_Gift_rank_TableJson {
		public Util_Settings_GiftRank_Gift_rank_TableJson(){
		}
   		public System.Nullable<int>  gift_point { get; set; }
	}
	public class Util_Settings_GiftRank_Privilege_TableJson {
		public Util_Settings_GiftRank_Privilege_TableJson(){
		}
		/// <summary>
		/// Three benefits hold a nullable rate number and the daily login one holds a name. Each
		/// benefit object may itself be null, so settings.privilege?.quest_gold_add?.rate is the
		/// guarded read.
		/// </summary>
		public Util_Settings_GiftRank_Privilege_Quest_experience_add_TableJson quest_experience_add { get; set; }
		public Util_Settings_GiftRank_Privilege_Quest_gold_add_TableJson quest_gold_add { get; set; }
		public Util_Settings_GiftRank_Privilege_Daily_login_bonus_TableJson daily_login_bonus { get; set; }
		public Util_Settings_GiftRank_Privilege_Crystal_add_bonus_TableJson crystal_add_bonus { get; set; }
	}
	public class Util_Settings_GiftRank_Privilege_Quest_experience_add_TableJson {
		public Util_Settings_GiftRank_Privilege_Quest_experience_add_TableJson(){
		}
   		public System.Nullable<int>  rate { get; set; }
	}
	public class Util_Settings_GiftRank_Privilege_Quest_gold_add_TableJson {
		public Util_Settings_GiftRank_Privilege_Quest_gold_add_TableJson(){
		}
   		public System.Nullable<int>  rate { get; set; }
	}
	public class Util_Settings_GiftRank_Privilege_Daily_login_bonus_TableJson {
		public Util_Settings_GiftRank_Privilege_Daily_login_bonus_TableJson(){
		}
   		public string name { get; set; }
	}
	public class Util_Settings_GiftRank_Privilege_Crystal_add_bonus_TableJson {
		public Util_Settings_GiftRank_Privilege_Crystal_add_bonus_TableJson(){
		}
   		public System.Nullable<int>  rate { get; set; }
	}
	/// <summary>
	/// A notice record carries subject and body text, a typed data object, an internal link, a
	/// target OS number, visibility flags, a time window, an is_new flag and head and mail image
	/// URLs.
	/// </summary>
	public class Information_TableJson {
		public Information_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string type { get; set; }
   		public string subject { get; set; }
   		public string body { get; set; }
		public Information_DataJson data { get; set; }
   		public string internal_link { get; set; }
   		/// <summary>
   		/// target_os is a plain Nullable int. Any mapping from number to platform lies outside this
   		/// class.
   		/// </summary>
   		public System.Nullable<int>  target_os { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
   		public System.Nullable<long>  start_at { get; set; }
   		public System.Nullable<long>  end_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
   		public System.Nullable<bool>  is_new { get; set; }
		/// <summary>
		/// image.head and image.mail are distinct classes with the same single url member. A notice
		/// may have either, both or neither set.
		/// </summary>
		public Information_Image_TableJson image { get; set; }
	}
	public class Information_Image_TableJson {
		public Information_Image_TableJson(){
		}
		public Information_Image_Head_TableJson head { get; set; }
		public Information_Image_Mail_TableJson mail { get; set; }
	}
	public class Information_Image_Head_TableJson {
		public Information_Image_Head_TableJson(){
		}
   		public string url { get; set; }
	}
	public class Information_Image_Mail_TableJson {
		public Information_Image_Mail_TableJson(){
		}
   		public string url { get; set; }
	}
	public class Game_Limit_bonus_TableJson {
		public Game_Limit_bonus_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
		public Limit_bonus_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
	}
	public class Game_LoginBonus_TableJson {
		public Game_LoginBonus_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
		public Login_bonus_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		/// <summary>
		/// last_bonus reuses the user present record type, so a login bonus carries one full
		/// present record for its most recent grant next to access_time.
		/// </summary>
		public UserBox_UserPresent_TableJson last_bonus { get; set; }
   		public System.Nullable<int>  access_time { get; set; }
	}
	/// <summary>
	/// A mission names its checks by string (can_challenge_method, is_complete_method,
	/// calculate_progress_method) and pairs each name with a free-form parameter dictionary.
	/// Nothing here resolves the names, so these strings must match whatever code dispatches on
	/// them.
	/// </summary>
	public class Game_Mission_TableJson {
		public Game_Mission_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string type { get; set; }
   		public System.Nullable<int>  priority { get; set; }
   		public string can_challenge_method { get; set; }
		/// <summary>
		/// Values in the parameter dictionaries are typed object and need casts when read. The
		/// indexer throws KeyNotFoundException for an absent key, so TryGetValue is the way to read
		/// an optional parameter.
		/// </summary>
		public Dictionary<string, object> can_challenge_params_json { get; set; }
   		public string is_complete_method { get; set; }
		public Dictionary<string, object> is_complete_params_json { get; set; }
   		public string calculate_progress_method { get; set; }
		public Dictionary<string, object> calculate_progress_params_json { get; set; }
   		public System.Nullable<long>  start_at { get; set; }
   		public System.Nullable<long>  end_at { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
		public Mission_DataJson data { get; set; }
   		public string memo { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
	}
	/// <summary>
	/// A mission activity holds one user's progress on one mission. It keeps mission_id and may
	/// also embed the full mission record, and nothing checks that the two agree.
	/// </summary>
	public class Mission_Activity_TableJson {
		public Mission_Activity_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  user_id { get; set; }
   		public System.Nullable<int>  mission_id { get; set; }
   		public System.Nullable<int>  progress { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  can_challenge { get; set; }
   		public System.Nullable<bool>  is_complete { get; set; }
   		public System.Nullable<bool>  is_accept { get; set; }
		public Mission_activity_DataJson data { get; set; }
   		public System.Nullable<long>  completed_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		/// <summary>
		/// mission may be null even when mission_id is set. Code needing mission details must then
		/// look up the mission by id.
		/// </summary>
		public Game_Mission_TableJson mission { get; set; }
	}
	/// <summary>
	/// A reward holds three nullable currency amounts and an optional Pawn_DataJson, so a reward
	/// with only gold leaves the other three members null.
	/// </summary>
	public class Mission_Reward_TableJson {
		public Mission_Reward_TableJson(){
		}
   		public System.Nullable<int>  gold { get; set; }
   		public System.Nullable<int>  crystal { get; set; }
   		public System.Nullable<int>  exchange_point { get; set; }
		public Pawn_DataJson pawn { get; set; }
	}
	/// <summary>
	/// マルチプレイ履歴テーブル
	/// </summary>
	public class MultiplayHistory_TableJson {
		public MultiplayHistory_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  user_id { get; set; }
   		public System.Nullable<int>  raid_event_id { get; set; }
   		public System.Nullable<int>  encounter_id { get; set; }
   		/// <summary>
   		/// Unlike most tables here, data is a plain string, not a typed object. Any structure
   		/// inside it is left to the code that reads it.
   		/// </summary>
   		public string data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
	}
	/// <summary>
	/// Game_Pawn_TableJson and its image, evolve, skill and group parts carry
	/// [System.Serializable]. The tag and battle pool classes do not.
	/// </summary>
	[System.Serializable]
	public class Game_Pawn_TableJson {
		public Game_Pawn_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public System.Nullable<int>  no { get; set; }
   		public System.Nullable<int>  group_id { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  on_www { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
		public Pawn_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		public Game_Pawn_Image_TableJson image { get; set; }
		public Game_Pawn_Evolve_TableJson evolve { get; set; }
		/// <summary>
		/// matrix_of_level maps string keys to object values, so each value must be cast to its
		/// actual runtime type when read.
		/// </summary>
		public Dictionary<string, object> matrix_of_level { get; set; }
   		public System.Nullable<bool>  is_new { get; set; }
		public Game_PawnGroup_TableJson group { get; set; }
		/// <summary>
		/// tag is a list of tag records and group is a single record. A pawn can carry many tags
		/// but only one group object.
		/// </summary>
		public List<Game_PawnTag_TableJson> tag { get; set; }
		public Game_Pawn_Skill_TableJson skill { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Image_TableJson {
		public Game_Pawn_Image_TableJson(){
		}
		public Game_Pawn_Image_Icon_TableJson icon { get; set; }
		public Game_Pawn_Image_Main_TableJson main { get; set; }
		public Game_Pawn_Image_Skill_TableJson skill { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Image_Icon_TableJson {
		public Game_Pawn_Image_Icon_TableJson(){
		}
   		public string url { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Image_Main_TableJson {
		public Game_Pawn_Image_Main_TableJson(){
		}
   		public string url { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Image_Skill_TableJson {
		public Game_Pawn_Image_Skill_TableJson(){
		}
   		public string url { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Evolve_TableJson {
		public Game_Pawn_Evolve_TableJson(){
		}
   		public System.Nullable<bool>  is_possible { get; set; }
   		public System.Nullable<int>  pawn { get; set; }
   		public System.Nullable<int>  gold { get; set; }
		/// <summary>
		/// pawn_list holds wrapper objects with a single id each, so collecting the ids takes
		/// evolve.pawn_list.Select(p =&gt; p.id) and yields Nullable ints.
		/// </summary>
		public List<Game_Pawn_Evolve_Pawn_list_TableJson> pawn_list { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Evolve_Pawn_list_TableJson {
		public Game_Pawn_Evolve_Pawn_list_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Skill_TableJson {
		public Game_Pawn_Skill_TableJson(){
		}
		public Game_Pawn_Skill_Normal_TableJson normal { get; set; }
		public Game_Pawn_Skill_Leader_TableJson leader { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Skill_Normal_TableJson {
		public Game_Pawn_Skill_Normal_TableJson(){
		}
		public Game_Skill_TableJson skill { get; set; }
		public Game_Skill_Group_TableJson group { get; set; }
	}
	[System.Serializable]
	public class Game_Pawn_Skill_Leader_TableJson {
		public Game_Pawn_Skill_Leader_TableJson(){
		}
		public Game_Skill_TableJson skill { get; set; }
		public Game_Skill_Group_TableJson group { get; set; }
		/// <summary>
		/// Only the leader skill carries a condition object. The normal skill holds a skill and a
		/// group only.
		/// </summary>
		public Game_Skill_Condition_TableJson condition { get; set; }
	}
	[System.Serializable]
	public class Game_PawnGroup_TableJson {
		public Game_PawnGroup_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
		public Pawn_group_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
		public Game_Sphere_TableJson limit_bonus { get; set; }
	}
	public class Game_PawnTag_TableJson {
		public Game_PawnTag_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string name { get; set; }
   		/// <summary>
   		/// Tag data is a plain string, unlike the typed data objects of pawns and groups.
   		/// </summary>
   		public string data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
	}
	public class Game_Pool_TableJson {
		public Game_Pool_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
		public Pool_DataJson data { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
	}
	/// <summary>
	/// A battle pool entry flattens a pawn's battle values (cost, size, stats, element, race) and
	/// may also embed the full pawn record. It adds skill, status range, debuff resistance and
	/// bonus lists.
	/// </summary>
	public class Game_PoolForBattle_TableJson {
		public Game_PoolForBattle_TableJson(){
		}
   		/// <summary>
   		/// pawn_id and the embedded pawn are set independently. pawn may be null while pawn_id is
   		/// set, and nothing checks that pawn.id equals pawn_id.
   		/// </summary>
   		public System.Nullable<int>  pawn_id { get; set; }
   		public System.Nullable<int>  cost { get; set; }
   		public System.Nullable<int>  size { get; set; }
   		public System.Nullable<int>  num { get; set; }
   		public System.Nullable<int>  rate { get; set; }
   		public System.Nullable<int>  gold { get; set; }
   		public System.Nullable<int>  experience { get; set; }
   		public System.Nullable<bool>  is_force_lottery { get; set; }
   		public string element { get; set; }
   		public string race { get; set; }
   		public System.Nullable<int>  vitality { get; set; }
   		public System.Nullable<int>  attack { get; set; }
   		public System.Nullable<int>  defence { get; set; }
		/// <summary>
		/// Each skill entry keeps an id and a skill_info object holding the skill, its group and
		/// its condition. skill[i].skill_info.skill can therefore be null at two levels.
		/// </summary>
		public List<Game_PoolForBattle_Skill_TableJson> skill { get; set; }
		public Game_Pawn_TableJson pawn { get; set; }
		public Game_PoolForBattle_Status_TableJson status { get; set; }
		public Game_PoolForBattle_Debuff_defence_TableJson debuff_defence { get; set; }
		public List<Game_PoolForBattle_Bonus_TableJson> bonus { get; set; }
	}
	public class Game_PoolForBattle_Skill_TableJson {
		public Game_PoolForBattle_Skill_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
		public Game_PoolForBattle_Skill_Skill_info_TableJson skill_info { get; set; }
	}
	public class Game_PoolForBattle_Skill_Skill_info_TableJson {
		public Game_PoolForBattle_Skill_Skill_info_TableJson(){
		}
		public Game_Skill_TableJson skill { get; set; }
		public Game_Skill_Group_TableJson group { get; set; }
		public Game_Skill_Condition_TableJson condition { get; set; }
	}
	public class Game_PoolForBattle_Status_TableJson {
		public Game_PoolForBattle_Status_TableJson(){
		}
		/// <summary>
		/// Status holds one object per stat. Level and experience carry only max, while vitality,
		/// attack and defence carry min, max and a growth string.
		/// </summary>
		public Game_PoolForBattle_Status_Level_TableJson level { get; set; }
		public Game_PoolForBattle_Status_Experience_TableJson experience { get; set; }
		public Game_PoolForBattle_Status_Vitality_TableJson vitality { get; set; }
		public Game_PoolForBattle_Status_Attack_TableJson attack { get; set; }
		public Game_PoolForBattle_Status_Defence_TableJson defence { get; set; }
	}
	public class Game_PoolForBattle_Status_Level_TableJson {
		public Game_PoolForBattle_Status_Level_TableJson(){
		}
   		public System.Nullable<int>  max { get; set; }
   		public string growth { get; set; }
	}
	public class Game_PoolForBattle_Status_Experience_TableJson {
		public Game_PoolForBattle_Status_Experience_TableJson(){
		}
   		public System.Nullable<int>  max { get; set; }
	}
	public class Game_PoolForBattle_Status_Vitality_TableJson {
		public Game_PoolForBattle_Status_Vitality_TableJson(){
		}
   		public System.Nullable<int>  min { get; set; }
   		public System.Nullable<int>  max { get; set; }
   		public string growth { get; set; }
	}
	public class Game_PoolForBattle_Status_Attack_TableJson {
		public Game_PoolForBattle_Status_Attack_TableJson(){
		}
   		public System.Nullable<int>  min { get; set; }
   		public System.Nullable<int>  max { get; set; }
   		public string growth { get; set; }
	}
	public class Game_PoolForBattle_Status_Defence_TableJson {
		public Game_PoolForBattle_Status_Defence_TableJson(){
		}
   		public System.Nullable<int>  min { get; set; }
   		public System.Nullable<int>  max { get; set; }
   		public string growth { get; set; }
	}
	public class Game_PoolForBattle_Debuff_defence_TableJson {
		public Game_PoolForBattle_Debuff_defence_TableJson(){
		}
   		/// <summary>
   		/// Each debuff resistance is a separate nullable number, and no range is enforced here.
   		/// </summary>
   		public System.Nullable<int>  poison { get; set; }
   		public System.Nullable<int>  sealing { get; set; }
   		public System.Nullable<int>  injury { get; set; }
   		public System.Nullable<int>  disease { get; set; }
   		public System.Nullable<int>  paralysis { get; set; }
   		public System.Nullable<int>  attack_down { get; set; }
   		public System.Nullable<int>  defence_down { get; set; }
	}
	public class Game_PoolForBattle_Bonus_TableJson {
		public Game_PoolForBattle_Bonus_TableJson(){
		}
   		/// <summary>
   		/// A bonus entry carries type, amount, rate, item_id and level together. Which members are
   		/// filled for a given type is decided outside this class.
   		/// </summary>
   		public string type { get; set; }
   		public System.Nullable<int>  amount { get; set; }
   		public System.Nullable<int>  rate { get; set; }
   		public System.Nullable<int>  item_id { get; set; }
   		public System.Nullable<int>  level { get; set; }
	}
	/// <summary>
	/// A present holds an item type, an amount, a free-form data dictionary, a message, flags, a
	/// memo and timestamps.
	/// </summary>
	public class Game_Present_TableJson {
		public Game_Present_TableJson(){
		}
   		public System.Nullable<int>  id { get; set; }
   		public string item_type { get; set; }
   		public System.Nullable<int>  amount { get; set; }
		/// <summary>
		/// data is a Dictionary&lt;string, object&gt;, so its values need casts. Reading a key that
		/// is absent through the indexer throws KeyNotFoundException, which TryGetValue avoids.
		/// </summary>
		public Dictionary<string, object> data { get; set; }
   		public string message { get; set; }
   		public System.Nullable<bool>  is_active { get; set; }
   		public System.Nullable<bool>  is_test { get; set; }
   		public string memo { get; set; }
   		public System.Nullable<long>  granted_at { get; set; }
   		public System.Nullable<long>  created_at { get; set; }
   		public System.Nullable<long>  updated_at { get; set; }
	}
}
