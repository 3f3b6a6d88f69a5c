/*
 * Maps the master-data fetch. The JSON "result" becomes a wrapper with one field per master table,
 * from story through tips. Each field is a small class of the same shape: an is_updated flag, a
 * last_updated_at value and the list of rows. The nested properties carry no JsonName attribute,
 * so their names serve as the JSON keys. The only logic here is TipsMasterData picking a random
 * tip through UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
using UnityEngine;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftMasterGetAllResponse : ResponseBody
	{
		// [JsonName("result")] は、レスポンス(JSON)の"result" を、このオブジェクトにマッピングするために必要です。
		// 自動生成するために通信テーブルにも JSON ノードの定義が必要ですので、必ず　result　で指定してください。
		// ※ Unity版では、result は JSON でも { } で返却されていますが、互換性を持たせたいので、それに対応させています。

		[JsonName("result")]
		public DorrotoGiftMasterGetAllResultData result;
	}

	/// <summary>
	/// Any of these twelve master fields can be null when its key is missing from the JSON, so
	/// consumers should check each one on its own rather than assume all are filled.
	/// </summary>
	public class DorrotoGiftMasterGetAllResultData
	{
		public StoryMasterData story { get; set; } //ストーリーマスタ
		public EpisodeMasterData episode { get; set; } //エピソードマスタ
		public QuestMasterData quest { get; set; } //クエストマスタ
		public PawnMasterData pawn { get; set; } //キャラマスタ
		public PawnGroupMasterData pawn_group { get; set; } //キャラグループマスタ
		public PawnTagMasterData pawn_tag { get; set; } //キャラタグマスタ
		public SkillMasterData skill { get; set; } //スキルマスタ
		public SkillConditionMasterData skill_condition { get; set; } //スキル条件マスタ
		public SkillGroupMasterData skill_group { get; set; } //スキルグループマスタ
		public SphereMasterData sphere { get; set; } //スフィアマスタ
		public SphereGroupMasterData sphere_group { get; set; }
		public TipsMasterData tips { get; set; }
	}

	//ストーリーマスタ
	public class StoryMasterData
	{
		/// <summary>
		/// Every master block below repeats these two nullable header fields, so reading .Value on
		/// them needs a HasValue check first.
		/// </summary>
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Story_TableJson> list { get; set; } //ゲーム_ストーリー
	}

	//エピソードマスタ
	public class EpisodeMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Episode_TableJson> list { get; set; } //ゲーム_エピソード
	}

	//クエストマスタ
	public class QuestMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Quest_TableJson> list { get; set; } //ゲーム_クエスト
	}

	//キャラマスタ
	public class PawnMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Pawn_TableJson> list { get; set; } //キャラクター
	}

	//キャラグループマスタ
	public class PawnGroupMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_PawnGroup_TableJson> list { get; set; } //キャラクターグループ
	}

	//キャラタグマスタ
	public class PawnTagMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_PawnTag_TableJson> list { get; set; } //キャラクタータグ
	}

	//スキルマスタ
	public class SkillMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Skill_TableJson> list { get; set; } //スキル
	}

	//スキル条件マスタ
	public class SkillConditionMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Skill_Condition_TableJson> list { get; set; } //スキル
	}

	//スキルグループマスタ
	public class SkillGroupMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Skill_Group_TableJson> list { get; set; } //スキル
	}

	//スフィアマスタ
	public class SphereMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Sphere_TableJson> list { get; set; } //スフィア
	}

	//スフィアグループマスタ
	public class SphereGroupMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_SphereGroup_TableJson> list { get; set; } //スフィアグループ
	}

	//ティップスマスタ
	public class TipsMasterData
	{
		public bool? is_updated { get; set; } //マスタの更新有無
		public long? last_updated_at { get; set; } //キャッシュ判断用フラグ
		public List<Game_Tips_TableJson> list { get; set; } //ティップス表示
		/// <summary>
		/// Each read draws a new random index, so two reads in a row can return different tips. The
		/// property needs list to be non-null and non-empty.
		/// </summary>
		public Game_Tips_TableJson NextTips 
		{
			get
			{
				// With int arguments Random.Range excludes the upper bound, so with 5 tips num
				// falls between 0 and 4. With 0 tips it returns 0 and the indexer throws.
				var num = UnityEngine.Random.Range (0, list.Count);
				return list [num];
			}
		}
	}
}
