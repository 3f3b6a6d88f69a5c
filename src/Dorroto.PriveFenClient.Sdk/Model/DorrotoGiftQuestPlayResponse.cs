using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// クエストプレイ情報取得
	/// </summary>
	public class DorrotoGiftQuestPlayResponse : ResponseBody
	{
		/// <summary>
		/// Maps the reply's "result" object. quest_key in the result is the value that the
		/// complete, continue and exit requests take as input. Property names double as JSON keys,
		/// so renaming any of them, cryatal in the bonus included, stops that value being filled.
		/// Each bonus list holds its own entry type, and the entries share amount, level, item_id
		/// and type; clear bonus entries carry no rate. Every field is nullable, so a key the reply
		/// omits arrives as null rather than zero or false.
		/// </summary>
		[JsonName("result")]
		public DorrotoGiftQuestPlayResultData result;
	}
	
	/// <summary>
	/// クエストプレイ情報取得
	/// </summary>
	public class DorrotoGiftQuestPlayResultData
	{
		/// <summary>
		/// チーム番号
		/// </summary>
		public int?  team_no { get; set; }
		
		/// <summary>
		/// ヘルパーは、フレンドかどうか
		/// </summary>
		public bool?  helper_is_friend { get; set; }
		
		/// <summary>
		/// 助っ人主ID
		/// </summary>
		public int?  helper_user_id { get; set; }
		
		/// <summary>
		/// bonus
		/// </summary>
		public GiftQuestPlay_Bonus  bonus { get; set; }
		
		/// <summary>
		/// クリアボーナス
		/// </summary>
		public List<GiftQuestPlay_Clear_Bonus>  clear_bonus { get; set; }
		
		/// <summary>
		/// 制限報酬
		/// </summary>
		public List<GiftQuestPlay_Limit_Bonus>  limit_bonus { get; set; }
		
		/// <summary>
		/// ドロップボーナス
		/// </summary>
		public List<GiftQuestPlay_Drop_Bonus>  drop_bonus { get; set; }
		
		/// <summary>
		/// クエスト内容
		/// </summary>
		public Game_QuestForPlay_TableJson  quest { get; set; }
		
		/// <summary>
		/// クエストキー
		/// </summary>
		public string  quest_key { get; set; }
	}
	
	/// <summary>
	/// ゲームボーナス
	/// </summary>
	public class GiftQuestPlay_Bonus
	{
		/// <summary>
		/// ゴールド
		/// </summary>
		public int?  gold { get; set; }
		
		/// <summary>
		/// コンクエスト経験値
		/// </summary>
		public int?  experience { get; set; }
		
		/// <summary>
		/// プレイヤー経験値
		/// </summary>
		public int?  player_experience { get; set; }
		
		/// <summary>
		/// クリスタル
		/// </summary>
		public int?  cryatal { get; set; }
		
		/// <summary>
		/// アイテム
		/// </summary>
		public List<GiftQuestPlay_Bonus_Item>  item { get; set; }
	}
	
	/// <summary>
	/// アイテム
	/// </summary>
	public class GiftQuestPlay_Bonus_Item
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
	}
	
	/// <summary>
	/// クリアボーナス
	/// </summary>
	public class GiftQuestPlay_Clear_Bonus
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
		/// 種別
		/// </summary>
		public string  type { get; set; }
	}
	
	/// <summary>
	/// 制限報酬
	/// </summary>
	public class GiftQuestPlay_Limit_Bonus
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
	}
	
	/// <summary>
	/// ドロップボーナス
	/// </summary>
	public class GiftQuestPlay_Drop_Bonus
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
	}
}
