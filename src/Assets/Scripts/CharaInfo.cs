/*
 * Wraps one pawn (a unit) and exposes its display data, stats, skills, evolution materials,
 * equipped spheres and level progress. The data comes from one of two sources. When userPawn is
 * set, whether from a user record or built from master data, Pawn is userPawn.pawn. Otherwise Pawn
 * is the master entry at index allPawnNo in DataManager.PawnGetAllResponse.PawnList. Evolution and
 * level-table lookups go through PrivatePawn, the master entry matched by id, so they need
 * userPawn set. The static helpers build a throwaway instance for each call from a pawn id or a
 * user pawn id. Sphere slots live only in local fields that EquipSphere and ReleaseSphere change.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

public class CharaInfo {

	// キャラステータス情報
	private UserBox_UserPawn_TableJson userPawn;
	// 魂情報
	private UserBox_UserSphere_TableJson currentEquipSphere1;
	/// <summary>
	/// Slot contents for a user pawn. Null means the slot is empty. IsEquipSphere, Sphere and
	/// IsSameSphereGroup read these fields instead of userPawn.
	/// </summary>
	private UserBox_UserSphere_TableJson currentEquipSphere2;
	// お気に入り
	private bool is_favorite;
	// 記録に登録する機体
	private Constants.DummyPawnNum dummyPawnId;

	/// <summary>
	/// Index into the master pawn list, or -1 for none. Pawn reads it only when userPawn is null,
	/// and ExistCharaData counts any value of 0 or more as data present.
	/// </summary>
	private int allPawnNo = -1;
	
	// user_pawnはNull
	public CharaInfo()
	{
		// Every source is empty, so ExistCharaData is false. EvolveCharaInfo and
		// MaterialCharaInfoForEvolution return an instance like this as their empty result.
		allPawnNo = -1;
		userPawn = null;
		currentEquipSphere1 = null;
		currentEquipSphere2 = null;
		is_favorite = false;
		dummyPawnId = Constants.DummyPawnNum.None;
	}

	// コンストラクタ ユーザーが追加した機体情報(装備中の魂も含)
	public CharaInfo(UserBox_UserPawn_TableJson json)
	{
		allPawnNo = -1;
		dummyPawnId = Constants.DummyPawnNum.None;

		userPawn = null;
		// A null json leaves both userPawn and allPawnNo unset, so the instance holds no data.
		if (json != null)
		{
			userPawn = json;
			// A slot counts as filled only when its id is non-null and non-zero, so an id of 0
			// marks an empty slot.
			if (userPawn.sphere1_id != null)
			{
				if (userPawn.sphere1_id != (0))
				{
					currentEquipSphere1 = userPawn.user_sphere1;
				}
			}
			if (userPawn.sphere2_id != null)
			{
				if (userPawn.sphere2_id != (0))
				{
					currentEquipSphere2 = userPawn.user_sphere2;
				}
			}
			// Nullable.Value throws InvalidOperationException if the record has no is_favorite
			// value.
			is_favorite = userPawn.is_favorite.Value;
		}
	}

	// コンストラクタ マスターデータから機体情報
	public CharaInfo (Game_Pawn_TableJson json, int level_skill)
	{
		allPawnNo = -1;
		dummyPawnId = Constants.DummyPawnNum.None;

		userPawn = null;

		if (json != null) {
			// Builds a partial user record holding only pawn_id, pawn and level_skill. Getters
			// then take their user-pawn branches, so status-based stats like Vitality read
			// Pawn.data.status, while favorite and both sphere slots stay at their defaults.
			userPawn = new UserBox_UserPawn_TableJson() { 
				pawn_id = json.id, 
				pawn = json, 
				level_skill = level_skill
			};
		}
	}

	// コンストラクタ 所有機体
	public CharaInfo (int? pawnID)
	{
		// FindIndex gives -1 when no master entry has this id, and pawnID null matches only an
		// entry whose id is null.
		allPawnNo = DataManager.PawnGetAllResponse.PawnList.FindIndex(c => c.id == pawnID);
		userPawn = null;
		dummyPawnId = Constants.DummyPawnNum.None;
	}

	// ユーザー追加機体を更新
	public void SetChara(UserBox_UserPawn_TableJson json = null)
	{
		// Clears every field first, so spheres or a favorite flag from the previous pawn never
		// carry over when json is null or has empty slots.
		allPawnNo = -1;
		userPawn = null;
		currentEquipSphere1 = null;
		currentEquipSphere2 = null;
		is_favorite = false;
		if (json != null)
		{
			userPawn = json;
			if (userPawn.sphere1_id != null)
			{
				if (userPawn.sphere1_id != (0))
				{
					currentEquipSphere1 = userPawn.user_sphere1;
				}
			}
			if (userPawn.sphere2_id != null)
			{
				if (userPawn.sphere2_id != (0))
				{
					currentEquipSphere2 = userPawn.user_sphere2;
				}
			}
			is_favorite = userPawn.is_favorite.Value;
		}
	}

	// 機体と使用レベルだけ更新
	public void SetOnlyChara (Game_Pawn_TableJson json, int level_skill)
	{
		// json must be non-null because json.id is read right away. The sphere and favorite fields
		// keep their earlier values.
		userPawn = new UserBox_UserPawn_TableJson() { 
			pawn_id = json.id, 
			pawn = json, 
			level_skill = level_skill
		};
		allPawnNo = -1;
	}

	// 機体idのみ更新
	public void SetPawnID (int pawn_id)
	{
		// Switches to the index source. The sphere fields are left as they are, but every sphere
		// getter ignores them while userPawn is null.
		allPawnNo = DataManager.PawnGetAllResponse.PawnList.FindIndex(c => c.id == pawn_id);
		   
		userPawn = null;
	}

	// Pawn_Allでの添え字 ユーザー追加機体では-1
	public int PawnNo
	{
		get { return allPawnNo; }
	}

	// 機体
	public Game_Pawn_TableJson Pawn
	{
		get
		{
			// A user record always wins over the index, even when allPawnNo is still set.
			if (userPawn != null) {
				return userPawn.pawn;
			} else {
				return DataManager.PawnGetAllResponse.PawnList[allPawnNo];
			}
		}
	}

	// 図鑑に登録済みか？
	public bool IsRegistedBook
	{
		get
		{
			return DataManager.UserPawnBookGetResponse.IsExistPawnBook(Pawn.id);
		}
	}

	// 所有数
	public int CountUserPawn
	{
		get
		{
			return DataManager.UserPawnFindByUserResponse.UserPawnCount(Pawn.id);
		}
	}

	// 記録に追加する機体のset
	public void SetDummyId(Constants.DummyPawnNum id)
	{
		dummyPawnId = id;
	}

	// 記録に追加した機体情報か？
	public bool IsDummyPawn
	{
		get
		{
			// Only enum values below zero count as dummy entries.
			if (dummyPawnId < 0) return true;
			return false;
		}
	}

	// 記録に追加する機体の取得
	public Constants.DummyPawnNum DummyPawnID
	{
		get{ return dummyPawnId; }
	}
	    
	// 同じuser_pawnか？
	public bool SameUserPawn(int? user_pawn_id)
	{
		if (userPawn != null) {
			return userPawn.id == user_pawn_id;
		} else {
			return false;	
		}
	}

	// pawn プライベート
	private Game_Pawn_TableJson PrivatePawn
	{
		get {
			if (userPawn != null) {
				// Looks the pawn up again in the master list by id, so evolve and matrix_of_level
				// come from master data and not from the copy inside the user record. If the id is
				// not found, the list indexer throws ArgumentOutOfRangeException.
				return DataManager.PawnGetAllResponse.PawnList[DataManager.PawnGetAllResponse.PawnList.FindIndex(c => c.id == Pawn.id)];
			} else {
				return null;
			}
		}
	}

	// user_pawn
	public UserBox_UserPawn_TableJson UserPawn
	{
		get
		{
			if (userPawn != null) {
				return userPawn;
			} else {
				return null;
			}
		}
	}

	// 機体情報を持っているか？
	public bool ExistCharaData
	{
		get {
			if (userPawn != null) return true;
			// Either source counts, so an instance built by pawn id reports data whenever the id
			// was found.
			if (PawnNo >= 0) return true;
			return false;
		}
	}

	// お気に入り
	public bool IsFavoriteChara
	{
		get
		{
			if (userPawn != null) {
				return is_favorite;
			} else {
				return false;
			}
		}
	}

	// お気に入りを更新
	public void ChangeFavotite(bool? is_favorite)
	{
		if (userPawn != null) {
			// Changes only the local flag and not the user record, and only when userPawn is set.
			// A null argument throws on Value.
			this.is_favorite = is_favorite.Value;
		}
	}

	// レアリティ
	public int Rarity
	{
		get
		{
			return (int)Pawn.data.rarity;
		}
	}

	// メインイメージURL
	public string MainImageUrl
	{
		get
		{
			return Pawn.image.main.url;
		}
	}

	// アイコンイメージURL
	public string IconImageUrl
	{
		get
		{
			return Pawn.image.icon.url;
		}
	}

	// タグの個数
	public int CountOfTag
	{
		get
		{
			// Prefers the expanded tag list and falls back to the id list in Pawn.data.tag.
			if (Pawn.tag != null) {
				return Pawn.tag.Count;
			}
			return Pawn.data.tag.Count;
		}
	}

	// タグのname
	public string NameOfTag(int indexOfTag)
	{
		// Uses the expanded tag's name when it is present. Otherwise it resolves the tag id
		// through the master tag list, which throws if that id is missing.
		if (Pawn.tag != null && Pawn.tag[indexOfTag] != null && Pawn.tag[indexOfTag].name != null) {
			return Pawn.tag[indexOfTag].name;
		}
		return DataManager.PawnTagAllResponse.PawnTagList[DataManager.PawnTagAllResponse.PawnTagList.FindIndex(c => c.id == Pawn.data.tag[indexOfTag].id)].name;
	}

	// 属性
	public string Element
	{
		get
		{
			return Pawn.data.element;
		}
	}

	// 属性(数値に変換)
	public Constants.AttributeNum ElementNum
	{
		get
		{
			// The dictionary lookup throws KeyNotFoundException for an element string that is not
			// registered.
			return (Constants.AttributeNum)Constants.AttributeDictonary[Pawn.data.element];
		}
	}

	// 機体名
	public string CharaName
	{
		get
		{
			return Pawn.data.name;
		}
	}

	// 種族
	public string Race
	{
		get
		{
			return Pawn.data.race;
		}
	}

	// 種族(数値に変換)
	public Constants.RacesNum RaceNum
	{
		get
		{
			return (Constants.RacesNum)Constants.RaceDictonary[Pawn.data.race];
		}
	}


//---------------------------------------------------------------------------

	// 進化できるか？
	public bool IsEvolve
	{
		get {
			// Reads PrivatePawn, which is null without userPawn, so this needs a user or
			// master-built record.
			if (PrivatePawn.evolve != null ) {
				if (PrivatePawn.evolve.is_possible.Value) {
					return true;
				}
			}
			return false;
		}
	}

	// 進化先の機体情報
	public Game_Pawn_TableJson EvolvePawn
	{
		get {
			if (IsEvolve) {
				// List.Find gives null if the target id is not in the master list.
				return DataManager.PawnGetAllResponse.PawnList.Find(c => c.id == PrivatePawn.evolve.pawn);
			} else {
				return null;
			}

		}
	}

	// CharaInfo 進化先の機体情報
	public CharaInfo EvolveCharaInfo
	{
		get {
			if (IsEvolve) {
				// The result is index-based, with userPawn null, so its stats fall back to master
				// minimum values.
				return new CharaInfo(PrivatePawn.evolve.pawn);
			} else {
				return new CharaInfo ();				
			}
		}
	}

	// 進化させるのに必要な機体情報(id数、所有数を格納)
	public Dictionary<Game_Pawn_TableJson,int> MaterialPawnForEvolution
	{
		get {
			// 進化させるのに必要な機体のpawnIDとコストを格納
			if (IsEvolve) {
				Dictionary<Game_Pawn_TableJson,int> evolveList = new Dictionary<Game_Pawn_TableJson, int>();
				// Counts how many times each material id repeats. For example, pawn_list ids [5,
				// 5, 7] give distinct ids [5, 7] and the counts {5: 2, 7: 1}. Looping over
				// distinct ids adds each key once.
				List<int?> evoPawnList = PrivatePawn.evolve.pawn_list.Select(c => c.id).ToList();
				List<int?> evoPawnListWithOutOverlap = evoPawnList.Distinct().ToList();
				foreach (var materialId in evoPawnListWithOutOverlap) {
					int materialNum = evoPawnList.Count(c => c == materialId);
					CharaInfo materialPawnInfo = new CharaInfo(materialId);
					evolveList.Add(materialPawnInfo.Pawn, materialNum);
				}
				return evolveList;
			} else {
				return null;
			}
		}
	}

	// 進化させるのに必要な機体情報
	public Dictionary<CharaInfo,int> MaterialCharaInfoForEvolution
	{
		get {
			if (IsEvolve) {
				Dictionary<CharaInfo,int> evolveList = new Dictionary<CharaInfo, int>();
				List<int?> evoPawnList = PrivatePawn.evolve.pawn_list.Select(c => c.id).ToList();
				List<int?> evoPawnListWithOutOverlap = evoPawnList.Distinct().ToList();
				foreach (var materialId in evoPawnListWithOutOverlap) {
					int materialNum = evoPawnList.Count(c => c == materialId);
					CharaInfo materialPawnInfo = new CharaInfo(materialId);
					evolveList.Add(materialPawnInfo, materialNum);
				}
				return evolveList;
			} else {
				// Unlike MaterialPawnForEvolution, which returns null, a pawn that cannot evolve
				// gets a one-entry dictionary: an empty CharaInfo with a count of 0.
				Dictionary<CharaInfo,int> evolveList = new Dictionary<CharaInfo, int>();
				evolveList.Add(new CharaInfo(), 0);
				return evolveList;	
			}
		}
	}

	// 進化コストとして手持ちから使用する機体
	public List<UserBox_UserPawn_TableJson> MaterialUserPawnList
	{
		get {
			// 進化させるのに必要な機体のpawnIDとコストを格納
			if (IsEvolve) {
				List<UserBox_UserPawn_TableJson> materialList = new List<UserBox_UserPawn_TableJson>();
				foreach (var material in MaterialPawnForEvolution) {
					// For each material, takes the first N owned records with that pawn id, in
					// UserPawnList order. selectedPawn[i] throws ArgumentOutOfRangeException if
					// the user owns fewer than the required count.
					List<UserBox_UserPawn_TableJson> selectedPawn = DataManager.UserPawnFindByUserResponse.UserPawnList.FindAll(c => c.pawn_id == material.Key.id);
					for (int i=0; i<material.Value; i++) {
						materialList.Add (selectedPawn[i]);
					}
				}
				return materialList;
			} else {
				return new List<UserBox_UserPawn_TableJson>();	
			}
		}
	}

	// 進化コスト(ゴールド)
	public int PaymentGoldForEvolution
	{
		get {
			if (IsEvolve) {
				return PrivatePawn.evolve.gold.Value;
			} else {
				// -1 is the "cannot evolve" result, apart from any real gold cost.
				return -1;
			}

		}
	}

//---------------------------------------------------------------------------

	// static pawn_idから機体情報
	public static Game_Pawn_TableJson GetPawn(int pawn_id)
	{
		// Each static pawn_id helper builds an index-based instance, so user-only getters give
		// their fallback values, such as 0, or the master minimum stats.
		return PawnInfo((int?)pawn_id).Pawn;
	}
		
	// pawn_idから所有しているかを判定
	public static bool IsRegistedBookPawn(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).IsRegistedBook;
	}

	// pawn_idから所有数
	public static int GetCountUserPawn(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).CountUserPawn;
	}

	// 機体が進化できるか判定
	public static bool IsEvolvePawn(int pawn_id)
	{
		Game_Pawn_TableJson pawn = PawnInfo((int?)pawn_id).Pawn;
		// Reads evolve from Pawn directly, not through PrivatePawn, so this works on the
		// index-based instance where userPawn is null.
		return pawn.evolve != null && pawn.evolve.is_possible.Value;
	}

	// user_pawnからお気に入りを判定
	public static bool IsFavoritePawn(int user_pawn_id)
	{
		return UserPawnInfo(user_pawn_id).IsFavoriteChara;
	}

	// pawn_idからレアリティ
	public static int GetRarity(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).Rarity;
	}

	// pawn_idからメインイメージURL
	public static string GetMainImageUrl(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).MainImageUrl;
	}

	// pawn_idからアイコンイメージURL
	public static string GetIconImageUrl(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).IconImageUrl;
	}

	// pawn_idから属性
	public static string GetElement(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).Element;
	}

	// pawn_idから機体名
	public static string GetCharaName(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).CharaName;
	}

	// pawn_idから種族
	public static string GetRace(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).Race;
	}

//---------------------------------------------------------------------------

	// user_pawn_idから使用レベル
	public static int GetLevel(int user_pawn_id)
	{
		// The user_pawn_id helpers wrap the user's own record, so level, price and status come
		// from that record's current values.
		return UserPawnInfo(user_pawn_id).CurrentLevel;
	}

	// pawn_idから最大使用レベル
	public static int GetMaxLevel(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).MaxLevel;
	}

	// user_pawn_idから最大使用レベルか判定
	public static bool IsMaxLevelPawn(int user_pawn_id)
	{
		return UserPawnInfo(user_pawn_id).IsMaxLevel;
	}		

	// user_pawn_idから使用レベル増加に必要な基礎経験値
	public static int GetExperienceForStrengthen( int user_pawn_id )
	{
		return UserPawnInfo(user_pawn_id).ExperienceForStrengthen;
	}

	// user_pawn_idから生産国値段
	public static int GetPrice( int user_pawn_id )
	{
		return UserPawnInfo(user_pawn_id).Price;
	}

	// user_pawn_idからHP
	public static int GetStatusVitality( int user_pawn_id )
	{
		return UserPawnInfo(user_pawn_id).Vitality;
	}

	// pawn_idから初期HP
	public static int GetBookVitality( int pawn_id )
	{
		// Because the instance is index-based, Vitality returns data.vitality.min, the starting
		// value.
		return PawnInfo((int?)pawn_id).Vitality;
	}

	// user_pawn_idから攻撃力
	public static int GetStatusAttack( int user_pawn_id )
	{
		return UserPawnInfo(user_pawn_id).Attack;
	}

	// pawn_idから初期攻撃力
	public static int GetBookAttack( int pawn_id )
	{
		return PawnInfo((int?)pawn_id).Attack;
	}

	// user_pawn_idから回復力
	public static int GetStatusRecovery( int user_pawn_id )
	{
		return UserPawnInfo(user_pawn_id).Recovery;
	}

	// pawn_idから初期回復力
	public static int GetBookRecovery( int pawn_id )
	{
		return PawnInfo((int?)pawn_id).Recovery;
	}

	// pawn_idからコスト
	public static int GetCost(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).Cost;
	}

//---------------------------------------------------------------------------

	// user_pawn_idからスキルを持っているか判定
	public static bool IsHadNormalSkillPawn(int user_pawn_id)
	{
		return UserPawnInfo(user_pawn_id).HasNormalSkill;
	}

	// user_pawn_idからリーダースキルを持っているか判定
	public static bool IsHadLeaderSkillPawn(int user_pawn_id)
	{
		return UserPawnInfo(user_pawn_id).HasLeaderSkill;
	}

	// user_pawn_idからスキルの使用レベル
	public static int GetNormalSkillLevel(int user_pawn_id)
	{
		return UserPawnInfo(user_pawn_id).NormalSkillLevel;
	}

	// pawn_idからスキルの使用最大レベル
	public static int GetNormalSkillMaxLevel(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).NormalSkillMaxLevel;
	}

	// pawn_idからスキルのコスト
	public static int GetNormalSkillCost(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).NormalSkillCost;
	}

	// pawn_idからスキルの説明文
	public static string GetNormalSkillDescription(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).NormalSkillDescription;
	}

	// pawn_idからスキルの説明文(リーダースキル)
	public static string GetLeaderSkillDescription(int pawn_id)
	{
		return PawnInfo((int?)pawn_id).LeaderSkillDescription;
	}

	// static pawn_idから機体情報
	private static CharaInfo PawnInfo(int? pawn_id)
	{
		return new CharaInfo (pawn_id);
	}

	// static user_pawn_idから機体情報
	private static CharaInfo UserPawnInfo(int user_pawn_id)
	{
		// Resolves the user record through DataManager and wraps it with the user-record
		// constructor, which also loads its sphere slots and favorite flag.
		return new CharaInfo (DataManager.UserPawnFindByUserResponse.UserPawnData(user_pawn_id));
	}

//---------------------------------------------------------------------------

	// スキルを持っているか判定
	public bool HasNormalSkill
	{
		get
		{
			// The user branch checks the expanded skill object, and the master branch checks only
			// whether the nullable skill id has a value.
			if (userPawn != null) {	// ユーザー追加機体の場合
				return Pawn.skill.normal != null;
			}
            return Pawn.data.skill.normal.HasValue;
        }
	}

	// リーダースキルを持っているか判定
	public bool HasLeaderSkill
	{
		get
		{
			if (userPawn != null) {	// ユーザー追加機体の場合
				return Pawn.skill.leader != null;
			}
            return Pawn.data.skill.leader.HasValue;
        }
	}

	// スキル名
	public string NormalSkillName
	{
		get
		{
			if ( userPawn != null ) {	// ユーザー追加機体の場合
				return Pawn.skill.normal.skill.name;
			} else {
				// SkillJsonForBook is null when the skill id is not in the master skill list, and
				// an empty name is returned then.
				if ( SkillJsonForBook == null ) return string.Empty;
				return SkillJsonForBook.name;
			}
        }
	}

	// スキル使用レベル
	public int NormalSkillLevel
	{
		get
		{
			if ( userPawn != null ) {		// このクラスはユーザーが所有している機体なのでnullではない想定なのでエラー表示を出さない
				return userPawn.level_skill.Value;
			} else {						// 記録用なので全て使用可能にしておく
				return 1;	// 記録機体には1を返す
			}
		}
	}

	// スキル最大使用レベル
	public int NormalSkillMaxLevel
	{
		get
		{
            return Pawn.data.skill_level.max.Value;
        }
	}

	// スキル最大使用レベルか判定
	public bool IsMaxNormalSkillLevel
	{
		get
		{
            // For an index-based instance the level is fixed at 1, so this is true only when the
            // master maximum is also 1.
            return NormalSkillLevel == NormalSkillMaxLevel;
        }
	}

	// スキルのコスト
	public int NormalSkillCost
	{
		get
		{
			if (userPawn != null) {	// ユーザー追加機体の場合
				// Any missing link in the nested skill data gives a cost of 0 instead of throwing.
				if (Pawn.skill.normal == null || Pawn.skill.normal.skill == null || Pawn.skill.normal.skill.data == null || Pawn.skill.normal.skill.data.piece_count == null) return 0;
				return Pawn.skill.normal.skill.data.piece_count.Value;
			} else {
				// スキルを持っていない場合
				if ( Pawn.data.skill.normal == null || Pawn.data.skill.normal == 0 ) return 0;
				if ( SkillJsonForBook == null ) return 0;
				return SkillJsonForBook.data.piece_count.Value;
			}
		}			
	}

	// スキルの説明文
	public string NormalSkillDescription
	{
		get
		{
			if ( userPawn != null ) {	// ユーザー追加機体の場合
				if (Pawn.skill.normal == null || Pawn.skill.normal.skill == null || Pawn.skill.normal.skill.description == null) return string.Empty;
				return Pawn.skill.normal.skill.description;
			} else {
				// スキルを持っていない場合
				if ( Pawn.data.skill.normal == null || Pawn.data.skill.normal == 0 ) return string.Empty;
				if ( SkillJsonForBook == null ) return string.Empty;
				return SkillJsonForBook.description;
			}
			
		}	
	}

	// リーダースキルの説明文
	public string LeaderSkillDescription
	{
		get
		{
			if ( userPawn != null ) {	// ユーザー追加機体の場合
				if (Pawn.skill.leader == null || Pawn.skill.leader.skill == null || Pawn.skill.leader.skill.description == null) return string.Empty;
				return Pawn.skill.leader.skill.description;
			} else {
				// スキルまたはリーダースキルを持っていない場合
				if ( ( Pawn.data.skill.normal == null || Pawn.data.skill.normal == 0 ) || ( Pawn.data.skill.leader == null || Pawn.data.skill.leader == 0 ) ) return string.Empty;
				// FindIndex gives -1 when the leader id is not in the skill list, and the indexer
				// then throws.
				return DataManager.SkillAllResponse.SkillList[DataManager.SkillAllResponse.SkillList.FindIndex(c => c.id == Pawn.data.skill.leader)].description;
			}
		}
	}

	// 機体が同じグループか判定(グループ：同じ機体の進化前進化後同士など)
	public bool IsSamePawnGroup(Game_Pawn_TableJson pawn)
	{
		return Pawn.group_id == pawn.group_id;
	}

	// スキルが同じか判定
	public bool HasSameSkillPawn(Game_Pawn_TableJson pawn)
	{
		return Pawn.data.skill.normal == pawn.data.skill.normal;
	}

	// 記録に必要なスキル情報を取得
	private Game_Skill_TableJson SkillJsonForBook
	{
		get
		{
			// Returns null when no master skill matches, which NormalSkillName, NormalSkillCost
			// and NormalSkillDescription check before reading fields.
			int skill_no = DataManager.SkillAllResponse.SkillList.FindIndex(c => c.id == Pawn.data.skill.normal);
			if (skill_no < 0) return null;
			return DataManager.SkillAllResponse.SkillList[DataManager.SkillAllResponse.SkillList.FindIndex(c => c.id == Pawn.data.skill.normal)];
		}
	}


//-------------------------  装備系  ----------------------------------------

	// 装着済みか判定(別の機体に装着している場合は関係ないので装着したまま、合成時に外す処理になる)
	public bool IsEquipSphere(SphereInfo.SlotNum number)
	{
		// Reflects the local slot fields, so it shows changes from EquipSphere and ReleaseSphere
		// that were never sent to the record.
		if ( userPawn != null ) {	// ユーザー追加機体の場合
			if ( number == SphereInfo.SlotNum.Slot1 ) {	// sphere1はslot0
				return currentEquipSphere1 != null;
			}
			else if ( number == SphereInfo.SlotNum.Slot2 ) {	// slot2
				return currentEquipSphere2 != null;
			} else {
				return false;
			}
		}
		else {
			return false;
		}
	}


	// 装着済みの魂と装着しようとしている魂が同じグループか判定
	public bool IsSameSphereGroup(SphereInfo.SlotNum number, int sphere_id)
	{
		if ( userPawn != null ) {	// ユーザー追加機体の場合
			if ( number == SphereInfo.SlotNum.None ) {
				return false;
			} else {
				// Sphere(number) is null for an empty slot, so the slot must be filled before this
				// compares groups.
				return ( Sphere(number).sphere.group_id == SphereFromId(sphere_id).sphere.group_id );
			}
		}
		else {
			return false;
		}
	}

	// 装着している魂情報
	public UserBox_UserSphere_TableJson Sphere( SphereInfo.SlotNum number )
	{
		if ( userPawn != null ) {	// ユーザー追加機体の場合
			if ( number == SphereInfo.SlotNum.Slot1 ) {	// sphere1はslot0
				return currentEquipSphere1;
			}
			else if ( number == SphereInfo.SlotNum.Slot2 ) {	// slot2
				return currentEquipSphere2;
			} else {
				return null;
			}
		}
		else {
			return null;
		}
	}

	// 魂を装備
	public void EquipSphere( SphereInfo.SlotNum number, int newSphereId)
	{
		if (userPawn != null) { // ユーザー追加機体の場合

			if (SphereInfo.SlotNum.Slot1 == number) { // sphere1はslot0
				// Replaces whatever was in the slot, taking the sphere data from DataManager by
				// its user sphere id.
				currentEquipSphere1 = SphereFromId (newSphereId);
			} else if (number == SphereInfo.SlotNum.Slot2) { // slot2
				currentEquipSphere2 = SphereFromId (newSphereId);
			} else {
				return;
			}
		} else {
			return;
		}
	}

	// 魂を外す
	public void ReleaseSphere(SphereInfo.SlotNum number)
	{
		if (userPawn != null) { // ユーザー追加機体の場合
			if (SphereInfo.SlotNum.Slot1 == number) { // sphere1はslot0
				currentEquipSphere1 = null;
			} else if (number == SphereInfo.SlotNum.Slot2) { // slot2
				currentEquipSphere2 = null;
			} else {
				return;
			}
		} else {
			return;
		}
	}

	// user_sphere_idから魂情報
	private UserBox_UserSphere_TableJson SphereFromId(int sphere_id)
	{
		// Resolves the user's sphere record by its id through DataManager.
		return DataManager.UserSphereFindByUserResponse.UserSphereData(sphere_id);
	}

//---------------------  強化合成  ------------------------------------------

	// 現在のレベル
	public int CurrentLevel
	{
		get
		{
			// Falls back to level 1 when the pawn data has no status block.
			if (Pawn.data.status != null)
			{
				return Pawn.data.status.level.Value;
			} else {
				return 1;
			}
		}
	}

	// 最大レベル
	public int MaxLevel
	{
		get
		{
			return Pawn.data.level.max.Value;
		}
	}

	// 最大レベルか判定
	public bool IsMaxLevel
	{
		get
		{
			return CurrentLevel == MaxLevel;
		}
	}

	// 現在のレベル帯での経験値
	public float CurrentExperienceValue
	{
		get
		{
			if (userPawn != null) {
				if (IsMaxLevel) {
					return 1;
				} else {
					// Gives the fill ratio within the current level. For example, experience 150,
					// with level start 100 and next level at 200, gives (150 − 100) / (200 − 100)
					// = 0.5. At max level it returns 1 so the bar shows full.
					return (float)(userPawn.experience.Value - userPawn.exp_to_now_level.Value) / (float)(userPawn.exp_to_next_level.Value - userPawn.exp_to_now_level.Value);
				}
			} else {
				return 0;
			}
		}
	}

	// 次のレベル帯へ必要な経験値
	public int RemainExperienceToNextLevel
	{
		get
		{
			if (userPawn != null) {
				return userPawn.remain_exp_to_next_level.Value;
			} else {
				return 0;
			}
		}
	}

	// 強化後のレベルになるかを計算
	public int LevelAfterStrengthen(int addExperience)
	{
		if (userPawn != null) {
			if (IsMaxLevel) {
				// Relies on matrix_of_level listing levels in ascending order, so its last key is
				// the highest level.
				KeyValuePair<string,object> kvp = PrivatePawn.matrix_of_level.Last ();
				return int.Parse(kvp.Key);
			} else {
				if (addExperience == 0) return CurrentLevel;
				int afterExperience = userPawn.experience.Value + addExperience;
				// Finds the first level whose total experience is at least the new total. With
				// levels {1: 0, 2: 100, 3: 250}, experience 80 plus 50 makes 130. The first match
				// is level 3 at 250, which is not equal, so the result is 2. A total of exactly
				// 100 gives 2 directly.
				KeyValuePair<string,object> kvp = PrivatePawn.matrix_of_level.FirstOrDefault( c => FindExperience(c.Value, afterExperience ) );
				// No match means the total is beyond the table, and a default pair has a null key,
				// so the highest level is returned.
				if (kvp.Equals(default(KeyValuePair<string,object>))) return int.Parse(PrivatePawn.matrix_of_level.Last ().Key);
				Dictionary<string,object> tmpList = kvp.Value as Dictionary<string,object>;
				if (ComUtil.NumberFromObject(tmpList["experience"]) == afterExperience) {
					return int.Parse(kvp.Key);
				} else {
					return int.Parse(kvp.Key) - 1;
				}
			}
		} else {
			return 0;
		}
	}

	// LevelAfterStrengthenでの経験値
	public float ExperienceValueAfterStrengthen(int addExperience)
	{
		if (userPawn != null) {
			// Stops at 1 for max level so that ExperienceForLevel is never asked for the level
			// after the highest one.
			if (IsMaxLevel || (LevelAfterStrengthen(addExperience) == MaxLevel)) {
				return 1;
			} else {
				if (addExperience == 0) return CurrentExperienceValue;
				int afterExperience = userPawn.experience.Value + addExperience;
				int currentExperienceValue = ExperienceForLevel(LevelAfterStrengthen(addExperience));
				int nextExperienceValue = ExperienceForLevel(LevelAfterStrengthen(addExperience) + 1);
				// Continuing the example, the total of 130 is at level 2, which spans 100 to 250,
				// giving (130 − 100) / 150 = 0.2.
				return (float)(afterExperience - currentExperienceValue) / (float)(nextExperienceValue - currentExperienceValue);
			}
		} else {
			return 0;
		}
	}

	// LevelAfterStrengthenでの次のレベル帯へ必要な経験値
	public int RemainExperienceToAfterStrengthenNextLevel(int addExperience)
	{
		if (userPawn != null) {
			if (IsMaxLevel || (LevelAfterStrengthen(addExperience) == MaxLevel)) {
				return 0;
			} else {
				if (addExperience == 0) return RemainExperienceToNextLevel;
				int afterExperience = userPawn.experience.Value + addExperience;
				int nextExperienceValue = ExperienceForLevel(LevelAfterStrengthen(addExperience) + 1);
				// In the same example, 250 − 130 = 120 experience remains to level 3.
				return nextExperienceValue - afterExperience;
			}
		} else {
			return 0;
		}
	}

	// 使用レベル増加に必要な基礎経験値
	public int ExperienceForStrengthen
	{
		get
		{
			if (userPawn != null) {
				// Status-based values like this one exist only for a user record. Without one they
				// give 0.
				return Pawn.data.status.experience_add.Value;
			} else {
				return 0;
			}
		}
	}

	// 生産国値段
	public int Price
	{
		get
		{
			if (userPawn != null) {
				return Pawn.data.status.gold_add.Value;
			} else {
				return 0;
			}
		}
	}

	// HP
	public int Vitality
	{
		get
		{
			// A user pawn reports its current status value, and an index-based one reports the
			// master minimum, its starting value.
			if (userPawn != null) {
				return Pawn.data.status.vitality.Value;
			} else {
				return Pawn.data.vitality.min.Value;
			}			
		}
	}

	// 攻撃力
	public int Attack
	{
		get
		{
			if (userPawn != null) {
				return Pawn.data.status.attack.Value;
			} else {
				return Pawn.data.attack.min.Value;
			}	
		}
	}

	// 回復力
	public int Recovery
	{
		get
		{
			if (userPawn != null) {
				return Pawn.data.status.recovery.Value;
			} else {
				return Pawn.data.recovery.min.Value;
			}	
			
		}
	}

	// コスト
	public int Cost
	{
		get
		{
			return Pawn.data.cost.Value;
		}
	}

	// リミット解放度合い
	public int LimitRate
	{
		get
		{
			if (userPawn != null) {
				// The index-based fallback of 1000 is the value IsMaxLimitRate treats as maxed.
				return (int)userPawn.limit_rate;
			} else {
				return 1000;
			}	
		}
	}

	// リミット解放でさらに加算される値
	public int AddLimitRate
	{
		get
		{
			// A special limit-up group or a maxed rate gives a flat 50. Otherwise the result is
			// the current rate plus 50, so a rate of 300 gives 350.
			if (IsLimitUpGroup) {
				return 50;
			}
			if (IsMaxLimitRate) {
				return 50;
			}
			return LimitRate + 50;
		}
	}

	// 限界突破が最大か判定
	public bool IsMaxLimitRate
	{
		get
		{
			return LimitRate >= 1000;
		}
	}

	// 限界突破100％時に禊うボーナス内容
	public string BonusOfLimit100
	{
		get
		{
			if (userPawn != null) {
				if (Pawn.group.limit_bonus == null) {
					return "なし";
				} else {
					return		Pawn.group.limit_bonus.data.name;
				}
			} else {
				// The master branch finds the pawn's group and names the bonus only when its type
				// is "sphere", looking the name up in the sphere master list. Other types and
				// missing groups fall through to "なし".
				int groupNo = DataManager.PawnGroupAllResponse.PawnGroupList.FindIndex(c => c.id == Pawn.group_id);
				if (groupNo < 0) return "なし";
				if (DataManager.PawnGroupAllResponse.PawnGroupList[groupNo].data.limit_bonus.type.Equals("sphere")) {
					return DataManager.SphereAllResponse.SphereList[DataManager.SphereAllResponse.SphereList.FindIndex(c => c.id == DataManager.PawnGroupAllResponse.PawnGroupList[groupNo].data.limit_bonus.item_id)].data.name;
				}
			}
			return "なし";
		}
	}

	// 一覧に反映されない特殊な限界突破が可能かの判定
	public bool IsLimitUpGroup
	{
		get
		{
			if (userPawn != null) {
				// Casting a nullable bool throws InvalidOperationException when the value is
				// missing.
				return (bool)Pawn.group.data.is_limitup_group;
			} else {
				return false;	
			}
		}
	}

	// 経験値が指定値以上か判定
	private bool FindExperience(object value, int afterExperience)
	{
		// Each level entry is expected to be a string-keyed dictionary. An entry without an
		// "experience" key is logged and skipped as a non-match.
		Dictionary<string,object> dict = value as Dictionary<string,object>;
		if (dict.ContainsKey( "experience" ) ) {
			object o = dict["experience"];
			return ComUtil.NumberFromObject(o) >= afterExperience;
		} else {
			Debug.Log("not found EXPERIENCE KEY");
			return false;
		}
	}

	// 指定レベルでの必要経験値
	private int ExperienceForLevel( int level )
	{
		// The indexer throws KeyNotFoundException for a level missing from the table. The callers
		// ask for the level after the current one only when the resulting level is below MaxLevel.
		object value = PrivatePawn.matrix_of_level[level.ToString()];
		Dictionary<string,object> dict = value as Dictionary<string,object>;
		if (dict.ContainsKey( "experience" ) ) {
			object o = dict["experience"];
			return ComUtil.NumberFromObject(o);
		} else {
			Debug.Log("not found EXPERIENCE KEY");
			return 0;
		}
	}

}
