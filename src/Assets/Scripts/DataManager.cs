/*
 * Holds application-wide state in static members of a single class: cached device and app identity
 * strings, values passed from one screen to the next, server responses and master data, and the
 * player's saved login fields. Screens write a selection (chapter, stage, pawn, party) into a
 * property, and later screens read it back. Lookup helpers then resolve those selections against
 * the master lists with First or FindIndex, so the matching response properties must be filled
 * beforehand. Persistent settings go through an AppSetting clone created by
 * InitApplicationSetting, which has to run before any setting property is used. Response
 * properties are cleared in bulk by reflection in InitResponseVariable, and the login fields move
 * to and from PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.PuzzleGame;
using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// キャッシュ・共有データなどのアプリケーション内で情報を保持するクラス
/// </summary>
public class DataManager {
	/// <summary>
	/// アプリバージョン
	/// </summary>
	private static string _APP_VERSION;
	/// <summary>
	/// 端末の OS 情報
	/// </summary>
	private static string operatingSystem = SystemInfo.operatingSystem;
	/// <summary>
	/// Read once when the class is first used, like operatingSystem; DeviceName returns this value
	/// only on Android and iOS.
	/// </summary>
	private static string deviceModel = SystemInfo.deviceModel;
	/// <summary>
	/// Stays null until DeviceToken finds a non-empty registration id; after that, the first id
	/// found is kept for the rest of the run.
	/// </summary>
	private static string deviceToken = null;
	/// <summary>
	/// android id
	/// </summary>
	private static string _udid = null;
	/// <summary>
	/// アプリケーション基本設定
	/// </summary>
	private static AppSetting appSetting;

	//////////////// マルチプレイ
	/// <summary>
	/// マルチプレイデータ
	/// </summary>
	public static MultiPlayGameData _MultiPlay = new MultiPlayGameData();
	public static int bp = 0;
	public static int? multi_enemy_level = null;


	///////////////// レイドイベント
	public static bool IsEncounterEvent = false;

	/// <summary>
	/// Backing field for Encounter; its setter also raises IsEncounterEvent, so the flag says an
	/// encounter was assigned even when the assigned value was null.
	/// </summary>
	private static Encounter_TableJson _Encounter;
    public static bool IsBattleLogEvent = false;
    /// <summary>
    /// Backing field for BattleLog; it is null until something is assigned, and the setter raises
    /// IsBattleLogEvent at the same time.
    /// </summary>
    private static List<Battlelog_TableJson> _BattleLog = null;


    //////////////// パーティ情報
    private static List<PartyInfo> _PartyInfoList = new List<PartyInfo>();

	/// <summary>
	/// One edit flag per main party slot, indexed 0 to 4 by IsEditMainParty and SetEditMainParty;
	/// any other index throws IndexOutOfRangeException.
	/// </summary>
	private static bool[] _IsEditMainParty = new[]{false, false, false, false, false};

	///////////////// キャラ強化
	private static List<CharaInfo> _SelectMaterialCharaList = new List<CharaInfo>();
	/// <summary>
	/// Stack of selected pawns whose top is Select_Pawn. It starts with one empty CharaInfo, and
	/// PopSelectPawn and DeselectPawn put an empty one back, so Last() in Select_Pawn does not meet
	/// an empty list through these methods.
	/// </summary>
	private static List<CharaInfo> _Select_Pawn_List = new List<CharaInfo>(){new CharaInfo()};

	///////////////// 前シーンで指定したテーブルビューの表示座標
	private static float _TableViewStartPosition;

	/// <summary>
	/// Anchored position saved by one scene and read by the next through the Store and Get pair;
	/// the default and the reset value are both Vector2.zero.
	/// </summary>
	private static Vector2 _TableViewAnchoredPosition;

	///////////////// ローカルイメージファイル
	public static Dictionary<string, RawImage> ImageMap = new Dictionary<string, RawImage>();




	#region Class_Property_Method

	/// <summary>
	/// Filled from AppVersion.Now on the first read and reused afterwards; AppUserAgent reads it on
	/// every call.
	/// </summary>
	public static string APP_VERSION {
		get {
			if (_APP_VERSION == null) {
				_APP_VERSION = AppVersion.Now;
			}
			return _APP_VERSION;
		}
	}

	/// <summary>
	/// OS 種別
	/// </summary>
	public static string OSType {
		get {
			// Platforms other than Android and iOS, such as the editor, also report "Android", so
			// OSType only ever returns one of those two strings.
			if (Application.platform == RuntimePlatform.Android) {
				return "Android";
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return "iOS";
			} else {
				return "Android";
			}

		}
	}
	/// <summary>
	/// OS バージョン
	/// </summary>
	public static string OSVersion {
		get {
			if (Application.platform == RuntimePlatform.Android) {
				// Keeps only the text before the first '/', including any trailing space, so a
				// value "A / B" yields "A ". A string without '/' is returned whole.
				return operatingSystem.Split('/')[0];
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return operatingSystem;
			} else {
				// Other platforms get fixed strings here and in DeviceName, while OSType still
				// says "Android" for them.
				return "dummy";
			}
		}
	}

	/// <summary>
	/// デバイス名
	/// </summary>
	public static string DeviceName {
		get {
			if (Application.platform == RuntimePlatform.Android) {
				return deviceModel;
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return deviceModel;
			} else {
				return "dummy";
			}
		}
	}
	/// <summary>
	/// デバイストークン
	/// </summary>
	public static string DeviceToken {
		// Lazily cached: while the push service has no registration id, this returns null and
		// checks again on the next read. Once an id appears it is stored and logged, and later
		// changes to the service's id are not picked up.
		get {
			if (deviceToken == null) {
				if(!string.IsNullOrEmpty(GoogleCloudMessageService.Instance.registrationId)){
					deviceToken = GoogleCloudMessageService.Instance.registrationId;
					GFTLog.D("deviceToken: " + deviceToken);
				}
			}
			return deviceToken;
		}
	}
	/// <summary>
	/// android id
	/// </summary>
	public static string UDID {
		get {
			// AndroidIdRetriever.Retrieve runs on the first read and its result is cached; only a
			// null result makes the next read call it again.
			if(_udid == null){
				_udid = AndroidIdRetriever.Retrieve();
				GFTLog.D("UDID: " + _udid);
			}
			return _udid;
		}
	}

	/// <summary>
	/// 認証プロセス secret
	/// </summary>
	public static string AuthClientSecret {
		get {
			return "YOUR_AUTH_CLIENT_SECRET";
		}
	}

	/// <summary>
	/// user agent
	/// </summary>
	public static string AppUserAgent {
		get {
			// Joins the app version, OS type, OS version and device name. For example, version V
			// on iOS 12 with model M gives "PriveFenClient/V iOS/12 (M)", and the editor gives
			// "PriveFenClient/V Android/dummy (dummy)".
			return "PriveFenClient/" + APP_VERSION + " " + OSType + "/" + OSVersion + " (" + DeviceName + ")";
		}
	}
	#endregion


	#region Common
	/// <summary>
	/// 画面遷移状態の受け渡し
	/// </summary>
	public static Constants.GlobalNaviNum NaviType { get; set; }
	/// <summary>
	/// バトル状態の受け渡し
	/// </summary>
	public static Constants.BattleNum BattleType { get; set; }
	/// <summary>
	/// チュートリアル状態の受け渡し
	/// </summary>
	public static Constants.TutorialNum TutorialNum { get; set; }
	/// <summary>
	/// チュートリアルを行ったか？
	/// </summary>
	public static bool IsTutorial {
		// True for any progress other than exactly 100, so a stored 50 or 0 both count as a
		// tutorial still in progress.
		get{ return TutorialProgress == 100 ? false : true; }
		// Only false has an effect: it writes 100 through TutorialProgress, which saves. Assigning
		// true leaves the progress unchanged.
		set { if (!value) { TutorialProgress = 100; } } 

	}
	/// <summary>
	/// キャラモード状態の簡易保持
	/// </summary>
	public static Constants.CharaNum CharaType { get; set; }
	/// <summary>
	/// 宝珠モード状態の簡易保持
	/// </summary>
	public static Constants.SphereNum SphereType { get; set; }
	/// <summary>
	/// フレンドタイプの受け渡し
	/// </summary>
	public static Constants.FriendListNum FriendListType { get; set; }
	/// <summary>
	/// ガチャタイプの簡易保持
	/// </summary>
	public static Constants.GachaTypeNum GachaType { get; set; }
	/// <summary>
	/// 図鑑画面の状態の受け渡し
	/// </summary>
	public static CharaBook.BookTabNum BookType { get; set; }
	/// <summary>
	/// プレゼント画面の状態の受け渡し
	/// </summary>
	public static GiftList.ListTabNum GiftType { get; set; }
	/// <summary>
	/// インデックス取得
	/// </summary>
	public static int SelectFriendIndex { get; set; }
	/// <summary>
	/// ログインボーナスのインデックス取得
	/// </summary>
	public static int LoginBonusDisplayIndex { get; set; }
	/// <summary>
	/// 助っ人選択フラグ
	/// </summary>
	public static bool IsSelectHelperChara { get; set; }
	/// <summary>
	/// ショップから来た時の表示用
	/// </summary>
	public static bool IsGoShop { get; set; }
	/// <summary>
	/// 新規登録をした時のみtrue
	/// </summary>
	public static bool IsWelcome { get; set; }
	/// <summary>
	/// ソートタイプの簡易保持
	/// </summary>
	public static Constants.SortNum SortType {
		// Reads and writes go straight to appSetting, which is null until InitApplicationSetting
		// runs, so using this earlier throws NullReferenceException. Each assignment saves
		// immediately.
		get{ return appSetting.SortType; }
		set{ appSetting.SortType = value; appSetting.Save(); }
	}

	/// <summary>
	/// ゲーム起動中だけ,メモリの状態を簡易保持する(UnityEditor専用)
	/// </summary>
	public static bool useAllocMem { get; set; }

	/// <summary>
	/// チュートリアルの状態の簡易保持
	/// </summary>
	public static int TutorialProgress {
		// Same rule as SortType: it needs InitApplicationSetting first, and each write is saved at
		// once. The values 0, 50 and 100 are the ones PrefTutorialNum and IsTutorial map to
		// stages.
		get{ return appSetting.TutorialProgress; }
		set{ appSetting.TutorialProgress = value; appSetting.Save(); } 
	}
	/// <summary>
	/// チュートリアルの状態の簡易保持(非連動)
	/// </summary>
	public static Constants.TutorialNum PrefTutorialNum {
		get {
			// Maps the stored number to a stage by range: 0 or below is STAGE_1, 1 to 50 is
			// STAGE_2, and anything above 50 is NONE. So 30 reads as STAGE_2 and 80 as NONE.
			if(TutorialProgress <= 0) {
				return Constants.TutorialNum.STAGE_1;
			}
			else if(TutorialProgress <= 50) {
				return Constants.TutorialNum.STAGE_2;
			}
			else {
				return Constants.TutorialNum.NONE;
			}
		}
		set {
			// Writes a fixed number for each stage directly to appSetting (NONE gives 100, STAGE_2
			// gives 50, any other value such as STAGE_1 gives 0), then saves once below; reading
			// it back gives the same stage.
			if (value == Constants.TutorialNum.NONE) {
				appSetting.TutorialProgress = 100;
			}
			else if (value == Constants.TutorialNum.STAGE_2) {
				appSetting.TutorialProgress = 50;
			}
			else {
				appSetting.TutorialProgress = 0;
			}
			appSetting.Save();
		} 
	}

	/// <summary>
	/// 設定: プッシュ通知受信
	/// </summary>
	public static bool EnableNotification {
		// Needs InitApplicationSetting first, and writes are saved immediately. This setting is
		// separate from use_push_notification, which lives in PlayerPrefs.
		get { return appSetting.EnablePushNotification; }
		set { appSetting.EnablePushNotification = value; appSetting.Save(); }
	}

	public static void InitAppSetting () {
		// Delegates to the AppSetting clone, so it also depends on InitApplicationSetting having
		// run.
		appSetting.Init();
	}
	#endregion


	#region Multi_Battle_Parameter
	/// <summary>
	/// プレイヤー情報処理
	/// </summary>
	public static MultiPlayGameData MultiPlay { get{ return _MultiPlay; } }
	#endregion


	#region Quest_Selection
	/// <summary>
	/// 選択されたチャプター
	/// </summary>
	public static int SelectedChapterNo{ get; set; }
	/// <summary>
	/// 選択されたエピソード
	/// </summary>
	public static int SelectedEpisodeNo{ get; set; }
	/// <summary>
	/// 選択されたステージ
	/// </summary>
	public static int SelectedStageNo{ get; set; }
	/// <summary>
	/// 選択された難易度
	/// </summary>
	public static int SelectedLevelIndex{ get; set; }
	/// <summary>
	/// バトルで利用する部隊
	/// </summary>
	public static int SelectedBattleTeamNo{ get; set; }
    /// <summary>
    /// クエスト進行で利用するキー
    /// </summary>
    public static string QuestKey { get; set; }
    #endregion


    #region Encounter_Selection
    public static int Target_Encounter_id { get; set; }
    #endregion


    #region Get_Quest_Master
    /// <summary>
    /// 選択されたステージデータ
    /// </summary>
    public static Game_Quest_TableJson SelectQuestData {
		get {
			var quest_stage_list = PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;
			//選択したエピソード
			var select_episode_data = quest_stage_list.First(c => c.no == SelectedChapterNo)
				.episode;
			//選択したステージ群
			var select_stage_list = select_episode_data.First(c =>  c.no == SelectedEpisodeNo)
				.stage;
			//選択したステージデータ
			var select_quest = QuestDataWithNo(SelectedStageNo);
			// The result is the quest master entry for SelectedStageNo. SelectPlayQuestData
			// differs: it returns the entry with play status from the selected episode's stage
			// list.
			return select_quest;
		}
	}
	/// <summary>
	/// 進行状態のクエスト取得
	/// </summary>
	public static Game_Quest_TableJson SelectPlayQuestData {
		get {
			// Walks the play-status tree from chapter to episode to stage using the three Selected
			// numbers. Each First throws InvalidOperationException if its number is absent, so the
			// quest list response must be loaded and the selection set before reading.
			var quest_stage_list = PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList;
			//選択したエピソード
			var select_episode_data = quest_stage_list.First(c => c.no == SelectedChapterNo)
				.episode;
			//選択したステージ群
			var select_stage_list = select_episode_data.First(c =>  c.no == SelectedEpisodeNo)
				.stage;
			//選択したステージデータ
			var select_quest = select_stage_list.First(c => c.no == SelectedStageNo);
			return select_quest;
		}
	}
	/// <summary>
	/// 選択されたチャプターデータ
	/// </summary>
	public static Game_Story_TableJson SelectChapterMasterData {
		get {
			// Looks up the chapter by its no, not its id; ChapterMasterDataWithId below does the
			// id lookup. Both throw when nothing matches, because StoryDataWithNo and
			// StoryDataWithId use First.
			var chapter_data = StoryDataWithNo(SelectedChapterNo);
			return chapter_data;
		}
	}

	/// <summary>
	/// 指定されたIDのチャプターデータ
	/// </summary>
	public static Game_Story_TableJson ChapterMasterDataWithId(int? id) {
		var chapter_data = StoryDataWithId(id);
		return chapter_data;
	}

	/// <summary>
	/// 選択されたエピソードデータ
	/// </summary>
	public static Game_Episode_TableJson SelectEpisodeMasterData {
		get {
			// Episode lookup by no in the episode master list; it throws through First when
			// SelectedEpisodeNo has no entry.
			var episode_data = EpisodeDataWithNo(SelectedEpisodeNo);
			return episode_data;
		}
	}

	/// <summary>
	/// 指定されたIDのエピソードデータ
	/// </summary>
	public static Game_Episode_TableJson EpisodeMasterDataWithId(int? id) {
		var episode_data = EpisodeDataWithId(id);
		return episode_data;
	}

	/// <summary>
	/// 選択されたステージデータ
	/// </summary>
	public static Game_Quest_TableJson SelectStageMasterData {
		get {
			// Stage lookup by no, giving the same result as SelectQuestData without touching the
			// play-status list.
			var quest_data = QuestDataWithNo(SelectedStageNo);
			return quest_data;
		}
	}

	/// <summary>
	/// 指定されたIDのステージデータ
	/// </summary>
	public static Game_Quest_TableJson StageMasterDataWithId(int? id) {
		var quest_data = QuestDataWithId(id);
		return quest_data;
	}

	/// <summary>
	/// 現在使用可能なイベント バナー画像URLリストを返す
	/// </summary>
	/// <returns>The use event banner URL list.</returns>
	public static List<String> EventBannerUrlList {
		get {
			// Collects banner URLs only from the chapter numbered 10000. First throws if that
			// chapter is missing, and only the first matching chapter's episode list is used.
			var bannerList = new List<String>();
			PlayQuestFindAllQuestWithPlayStatusResponse.QuestStoryList
				.Where(c => c.no == 10000)                               // イベントの section no チェック
				.Select(c => c.episode)                                  // episode リストを抜き出し
				.First()                                                 // イベントは必ず一つ
				.ForEach(c => {
					// Reading Value throws InvalidOperationException when is_valid is null. Valid
					// episodes are resolved by id against the episode master list to get their
					// image_banner_url, in list order.
					if(c.play_status.is_valid.Value) {             // イベント squence no チェック
						bannerList.Add(EpisodeDataWithId(c.id).image_banner_url);
                    }
				});
            
			return bannerList;
		}
	}
	#endregion






	#region Init_Quest_Master

	/// <summary>
	/// チャプターマスターデータ
	/// </summary>
	public static StoryMasterData StoryMastarDataResponse { get; set; }

	/// <summary>
	/// 指定されたIDのチャプターデータ
	/// </summary>
	public static Game_Story_TableJson StoryDataWithId(int? id){
		// First throws InvalidOperationException when the id is missing, and a null
		// StoryMastarDataResponse throws NullReferenceException; the same holds for every WithId
		// and WithNo lookup below.
		return StoryMastarDataResponse.list.First(c => c.id == id);
	}
	/// <summary>
	/// 指定されたNOのチャプターデータ
	/// </summary>
	public static Game_Story_TableJson StoryDataWithNo(int? no){
		return StoryMastarDataResponse.list.First(c => c.no == no);
	}

	/// <summary>
	/// エピソードマスターデータ
	/// </summary>
	public static EpisodeMasterData EpisodeMastarDataResponse { get; set; }

	/// <summary>
	/// 指定されたIDのエピソードデータ
	/// </summary>
	public static Game_Episode_TableJson EpisodeDataWithId(int? id){
		return EpisodeMastarDataResponse.list.First(c => c.id == id);
	}

	/// <summary>
	/// 指定されたNOのエピソードデータ
	/// </summary>
	public static Game_Episode_TableJson EpisodeDataWithNo(int? no){
		return EpisodeMastarDataResponse.list.First(c => c.no == no);
	}

	/// <summary>
	/// ステージマスターデータ
	/// </summary>
	public static QuestMasterData QuestMastarDataResponse { get; set; }

	/// <summary>
	/// 指定されたIDのステージデータ
	/// </summary>
	public static Game_Quest_TableJson QuestDataWithId(int? id){
		return QuestMastarDataResponse.list.First(c => c.id == id);
	}

	/// <summary>
	/// 指定されたNOのステージデータ
	/// </summary>
	public static Game_Quest_TableJson QuestDataWithNo(int? no){
		// No and id are separate keys: callers holding SelectedStageNo come here, while callers
		// holding a stored id use QuestDataWithId.
		return QuestMastarDataResponse.list.First(c => c.no == no);
	}

	/// <summary>
	/// 豆知識マスターデータ
	/// </summary>
	public static TipsMasterData TipsMaterDataResponse { get; set; }

	/// <summary>
	/// 難易度毎のスタミナコスト取得
	/// </summary>
	public static int? QuestVital(Game_Quest_TableJson quest, int questLevel) {
		// Level index 0, 1 and 2 pick easy, normal and hard. Any other index gives null instead of
		// throwing; for example, 3 returns null.
		switch(questLevel){
		case 0:	return quest.data.difficulty.easy.cost;
		case 1:	return quest.data.difficulty.normal.cost;
		case 2:	return quest.data.difficulty.hard.cost;
		default: return null;
		}
	}

	/// <summary>
	/// 難易度毎のバトルカウント取得
	/// </summary>
	public static int? QuestBattleCount(Game_Quest_TableJson quest, int questLevel) {
		// Uses the same index mapping as QuestVital, but reads battle_info counts instead of
		// difficulty costs.
		switch(questLevel){
		case 0:	return quest.battle_info.easy.count;
		case 1:	return quest.battle_info.normal.count;
		case 2:	return quest.battle_info.hard.count;
		default: return null;
		}
	}
	#endregion

	#region EventMaster
	/// <summary>
	/// レイドイベントマスター
	/// </summary>
	public static RaidEvent_TableJson RaidEvent { get; set; }

    public static RaidEventSummary_TableJson RaidEventSummary { get; set; }

    /// <summary>
    /// レイドイベントマスター
    /// </summary>
    public static Encounter_TableJson Encounter {
		get { return _Encounter; }
		// Assigning sets IsEncounterEvent to true before storing the value. Nothing in this
		// property sets the flag back to false; only code writing the public flag can do that.
		set {IsEncounterEvent = true; _Encounter = value; }
	}

	public static EncounterSummary_TableJson EncounterSummary { get; set; }

    public static List<Battlelog_TableJson> BattleLog {
        get { return _BattleLog; }
        // Works like Encounter: each assignment raises IsBattleLogEvent, including an assignment
        // of null.
        set { IsBattleLogEvent = true; _BattleLog = value; }
    }

    #endregion


    #region Home_Battle_Edit


    public static List<Game_PoolForBattle_TableJson> Encounter_Pool { get; set; }
    #region Party_Info
    /// <summary>
    /// パーティー情報
    /// </summary>
    public static List<PartyInfo> PartyInfoList {
		get { return _PartyInfoList; }
	}
	/// <summary>
	/// デフォルトのパーティー番号を保持する
	/// </summary>
	public static int DefaultPartyNo { get; set; }
	/// <summary>
	/// デフォルトパーティー情報
	/// </summary>
	public static PartyInfo DefaultPartyInfo {
		get {
			// DefaultPartyNo is 1-based: with 3 parties, number 3 reads index 2 and number 4
			// returns null. A number of 0 or below passes this check and makes the indexer throw
			// ArgumentOutOfRangeException.
			if(_PartyInfoList.Count < DefaultPartyNo) {
				return null;
			}
			return _PartyInfoList[DefaultPartyNo - 1];
		}
	}
	#endregion

	#region Main_Edit_Parameter
	/// <summary>
	/// メインパーティー編集フラグ
	/// </summary>
	public static void InitEditMainParty() {
		// Builds a new array of the same length with every flag set to true; the lambda's
		// assignment to c only feeds the returned value.
		_IsEditMainParty = _IsEditMainParty.Select(c => c = true).ToArray();
	}
	/// <summary>
	/// メインパーティー編集フラグ
	/// </summary>
	public static bool IsEditMainParty(int partyNo) {
		// partyNo is a 0-based index into the five flags, unlike the 1-based DefaultPartyNo.
		return _IsEditMainParty[partyNo];
	}
	/// <summary>
	/// メインパーティー編集フラグ
	/// </summary>
	public static void SetEditMainParty(int partyNo, bool edit) {
		_IsEditMainParty[partyNo] = edit;
	}
	#endregion
	#region Pawn_Select_Parameter
	/// <summary>
	/// コンボ強化選択候補を保持
	/// </summary>
	public static List<CharaInfo> SelectMaterialCharaList {
		get{ return _SelectMaterialCharaList; }
	}
	/// <summary>
	/// 助っ人の持ち主のユーザーデータ
	/// </summary>
	public static User_User_TableJson Helper_User { get; set; }
    /// <summary>
    /// 助っ人
    /// </summary>
    public static CharaInfo Helper_Pawn { get; set; }
	/// <summary>
	/// 選択されたマイキャラ情報
	/// </summary>
	public static CharaInfo Select_Pawn {
		// Returns the top of the selection stack; it throws InvalidOperationException only if the
		// list is empty.
		get{ return _Select_Pawn_List.Last(); }
	}
	public static void PushSelectPawn(CharaInfo info) {
		// If no entry holds character data (for instance, only the initial empty CharaInfo), the
		// new pawn replaces slot 0 instead of stacking on a blank entry; otherwise it is pushed.
		// For example, [empty] plus A gives [A], and [A] plus B gives [A, B].
		if(_Select_Pawn_List.Any(c => c.ExistCharaData)) {
			_Select_Pawn_List.Add(info);
		}
		else {
			_Select_Pawn_List[0] = info;
		}
	}
	public static void PopSelectPawn() {
		// Removes the top entry and adds an empty CharaInfo when that empties the list, so [A]
		// becomes [empty] and Select_Pawn stays readable.
		if(_Select_Pawn_List.Count != 0) {
			_Select_Pawn_List.RemoveAt(_Select_Pawn_List.Count - 1);
		}
		if(_Select_Pawn_List.Count == 0) {
			_Select_Pawn_List.Add(new CharaInfo());
        }
	}
	public static void UpdateSelectPawn() {
		// Rebuilds the top entry from fresh data. A user-owned pawn is reloaded from
		// UserPawnFindByUserResponse by its id, while a master-only pawn is rebuilt from its pawn
		// id. An empty top entry is left as it is.
		if(Select_Pawn.ExistCharaData) {
			if(Select_Pawn.UserPawn != null) {
				var _id = Select_Pawn.UserPawn.id; //PUSH前wのキャラ
				// Pop then push swaps the top entry in place. If the stack held only this pawn,
				// the pop leaves [empty] and the push replaces slot 0, so the depth stays at one.
				PopSelectPawn();
				PushSelectPawn(new CharaInfo(UserPawnFindByUserResponse.UserPawnData(_id)));
				// If the pawn sits in a party, the refreshed CharaInfo is written into the same
				// member slot of the first party containing it, so the party no longer holds the
				// old object.
				if(CheckPartyMemberWithPawn(_id) != CharaIcon.PartyNum.NONE) {
					var party = PartyInfoList.Find(c => c.IsMemberPawn(_id));
					var memberNo = party.CharaList.FindIndex(c => c.SameUserPawn(_id));
					party.ChangeMemberNoCheck(Select_Pawn, memberNo);
				}
			}
			else {
				var _id = Select_Pawn.Pawn.id; //PUSH前wのキャラ(borderパーティの編集wの一連の流れの中で設定)
				PopSelectPawn();
				PushSelectPawn(new CharaInfo(_id));
			}
		}
	}
	/// <summary>
	/// Unlike UpdateSelectPawn, the new top is built from user_pawn_id, the evolved pawn, while the
	/// party slot is found by the previous id. The evolved pawn therefore takes the old one's place
	/// in the party.
	/// </summary>
	public static void EvolveSelectPawn(int? user_pawn_id) {
		if(Select_Pawn.ExistCharaData && Select_Pawn.UserPawn != null) {
			var _id = Select_Pawn.UserPawn.id; //PUSH前のキャラ
			PopSelectPawn();
			PushSelectPawn(new CharaInfo(UserPawnFindByUserResponse.UserPawnData(user_pawn_id)));
			if(CheckPartyMemberWithPawn(_id) != CharaIcon.PartyNum.NONE) {
				var party = PartyInfoList.Find(c => c.IsMemberPawn(_id));
				var memberNo = party.CharaList.FindIndex(c => c.SameUserPawn(_id));
				party.ChangeMemberNoCheck(Select_Pawn, memberNo);
			}
		}
	}
	public static void DeselectPawn() {
		// Resets the stack to the one-entry state the field starts with.
		_Select_Pawn_List.Clear();
		_Select_Pawn_List.Add(new CharaInfo());
	}
	#endregion
	#region Friend_Select_Parameter
	#endregion
	#region Gacha_Select_Parameter
	/// <summary>
	/// 選択されたガチャ情報
	/// </summary>
	public static Gacha_Gacha_TableJson Select_Gacha { get; set; }
	#endregion
	#region Sphere_Select_Parameter
	/// <summary>
	/// 選択された宝珠情報
	/// </summary>
	public static SphereInfo Select_Sphere { get; set; }
	#endregion

	/// <summary>
	/// プレゼント画面で選択したプレゼント情報
	/// </summary>
	public static UserBox_UserGift_TableJson Select_Gift { get; set; }
	#endregion




	#region Application_Setting

	/// <summary>
	/// アプリケーション基本設定の初期化
	/// </summary>
	public static void InitApplicationSetting() {
		// Also applies global engine settings here: the frame rate from Constants.FPS, and
		// single-touch input.
		Application.targetFrameRate = Constants.FPS;
		Input.multiTouchEnabled = false;
		var setting = Resources.Load("Common/Setting/AppSetting") as AppSetting;
		// Works on an instantiated clone of the loaded resource, so Load and later Save calls act
		// on the clone; every setting property reads this field.
		appSetting = UnityEngine.Object.Instantiate<AppSetting>(setting);
		appSetting.Load();
	}

	#endregion


	#region Panel_Scroll_Setting

	/// <summary>
	/// TableView内の初期表示位置を取得.
	/// </summary>
	public static float GetTableViewStartPosition() {
		// Holds 0 until something is stored, but ResetTableViewStartPosition sets 1, so a reset
		// value and an unset value differ.
		return _TableViewStartPosition;
	}
	
	/// <summary>
	/// TableView内の初期表示位置を保存.
	/// </summary>
	public static void StoreTableViewStartPosition(float pos) {
		// Stored by one scene and read by the next through GetTableViewStartPosition; the value is
		// kept only in memory for the current run.
		_TableViewStartPosition = pos;
	}

	/// <summary>
	/// TableView内の初期表示位置を初期化.
	/// </summary>
	public static void ResetTableViewStartPosition() {
		_TableViewStartPosition = 1;
	}

	public static void ResetTableViewAnchoredPosition() {
		_TableViewAnchoredPosition = Vector2.zero;
	}
	
	public static void StoreTableViewAnchoredPosition(Vector2 position) {
		_TableViewAnchoredPosition = position;
	}
	
	public static Vector2 GetTableViewAnchoredPosition() {
		return _TableViewAnchoredPosition;
	}

	#endregion




	#region Common_Parameter
	/// <summary>
	/// マイキャラがパーティに編成されているか
	/// </summary>
	public static CharaIcon.PartyNum CheckPartyMemberWithPawn(int? user_pawn_id) {
		// The main party is checked first, so a pawn in both the default party and another party
		// reports MAIN. Other parties are those whose PartyNo differs from DefaultPartyNo, and a
		// pawn found in no party returns NONE.
		var party_num = CharaIcon.PartyNum.NONE;
		if(DefaultPartyInfo != null && DefaultPartyInfo.IsMemberPawn(user_pawn_id)) {
			party_num = CharaIcon.PartyNum.MAIN;
		}
		else if(PartyInfoList.Where(c => c.PartyNo != DefaultPartyNo)
								.Any(c => c.IsMemberPawn(user_pawn_id))) {
			party_num = CharaIcon.PartyNum.SUB;
		}
		return party_num;
	}
	/// <summary>
	/// ランクによるパーティキャラ数を取得
	/// </summary>
	public static int GetPartyMemberCountWithRank(int rank) {
		// Thresholds are exclusive: rank 1 to 10 gives 6, 11 to 30 gives 7, 31 to 50 gives 8, and
		// 51 or more gives 9. So rank 30 gives 7 and rank 31 gives 8.
		if(rank > 50) {
			return 9;
		}
		else if(rank > 30) {
			return 8;
		}
		else if(rank > 10) {
			return 7;
		}
		else {
			return 6;
		}
	}
	/// <summary>
	/// どのマイキャラがその宝珠を装備しているか確認
	/// </summary>
	public static CharaInfo CheckSphereEquipedCharaWithSphere(UserBox_UserSphere_TableJson sphere) {
		//指定した宝珠を装備しているマイキャラがいるか確認
		if(UserPawnFindByUserResponse.UserPawnList.Any(c => c.sphere1_id != 0 && c.user_sphere1.id == sphere.id
												 || c.sphere2_id != 0 && c.user_sphere2.id == sphere.id)) {
			//装備マイキャラの獲得
			var equip_user_pawn = UserPawnFindByUserResponse.UserPawnList.Find(c => c.sphere1_id != 0 && c.user_sphere1.id == sphere.id
															 || c.sphere2_id != 0 && c.user_sphere2.id == sphere.id);
			//選択したマイキャラ情報を作成
			return new CharaInfo(equip_user_pawn);
		}
		else {
			// The search above tests sphere1_id and sphere2_id against 0 before reading
			// user_sphere1 or user_sphere2, because && binds tighter than ||. The first matching
			// pawn in list order is wrapped in a new CharaInfo, and when no pawn carries the
			// sphere in either slot the result is null.
			return null;
		}
	}
	/// <summary>
	/// 選択した育成候補のマイキャラ情報から、強化経験値を算出する
	/// </summary>
	/// <returns>強化経験値</returns>
	public static int GetExperienceforStrengthen() {
		// Returns zero when no materials are chosen or the base pawn is empty; either condition
		// alone is enough.
		if(SelectMaterialCharaList.Count == 0) {
			//選択した育成キャラは存在しない
			return Constants.SetZero;
		}
		else if(!Select_Pawn.ExistCharaData) {
			//強化ベースキャラは存在しない
			return Constants.SetZero;
		}
		else {
			//合計強化経験値の算出
			return SelectMaterialCharaList.Sum(c => {
				// Materials of the base pawn's element give 1.5 times their experience, truncated
				// to int, so 100 becomes 150 and 101 becomes 151. Other elements add their plain
				// value, so one matching 100 and one other 80 total 230.
				return c.Element == Select_Pawn.Element ? (int)(c.ExperienceForStrengthen * 1.5f) : c.ExperienceForStrengthen;
			});
		}
	}
	/// <summary>
	/// 選択した育成候補のマイキャラ情報から、基礎獲得Goldを返す
	/// </summary>
	/// <returns>基礎獲得Gold</returns>
	public static int GetNeedGoldforStrengthen() {
		// Gold is 100 per material per base level; for example, level 12 with 3 materials costs 12
		// × 3 × 100 = 3600. It is zero with no materials or an empty base pawn.
		if(SelectMaterialCharaList.Count == 0) {
			//選択した育成キャラは存在しない
			return Constants.SetZero;
		}
		else if(!Select_Pawn.ExistCharaData) {
			//強化ベースキャラは存在しない
			return Constants.SetZero;
		}
		else {
			//消費Gold計算を作成
			return Select_Pawn.CurrentLevel * SelectMaterialCharaList.Count * 100;
		}
	}
	/// <summary>
	/// 選択した育成候補のマイキャラ情報から、基礎リミット率を算出する
	/// </summary>
	/// <returns>生成可能リミット倍率</returns>
	public static int GetLimitRateforStrengthen() {
		// Checks the base pawn before the materials, unlike the two methods above. With no base
		// pawn it returns 0, and with a base pawn but no materials it returns the base pawn's own
		// LimitRate unchanged, without the ComUtil.Clamp call below.
		if(!Select_Pawn.ExistCharaData) {
			//強化ベースキャラは存在しない
			return Constants.SetZero; //0%取得
		}
		else if(SelectMaterialCharaList.Count == 0) {
			//選択した育成キャラは存在しない
			return Select_Pawn.LimitRate;
		}
		//どれも指定を満たしていた場合計算を作成
		var _limit = 0;
		//ベースキャラのリミット
		_limit += Select_Pawn.LimitRate;
		//素材キャラが提供するリミット
		_limit += SelectMaterialCharaList.Sum(c => {
			// Only materials in the same pawn group as the base add their AddLimitRate; others add
			// 0. For example, base 300 plus same-group materials 400 and 500 and one other
			// material gives 1200, which is then passed to ComUtil.Clamp with bounds 0 and 1000.
			if(Select_Pawn.IsSamePawnGroup(c.Pawn)) {
				return c.AddLimitRate;
			}
			else {
				return Constants.SetZero;
			}
		});
		//リミット値を取得
		return ComUtil.Clamp(_limit, 0, 1000);
	}
	/// <summary>
	/// マイキャラの所持数が上限かを判定
	/// this == null の場合の整合性は担保出来ないので呼び出し元でハンドリングすること。
	/// </summary>
	public static bool IsOverPawnCapacity() {
		// Reaching the capacity counts as over, so 100 pawns with a maximum of 100 returns true.
		// Both responses must be loaded, or reading them throws NullReferenceException.
		var count = UserPawnFindByUserResponse.UserPawnListCount;
		var max   = UserLookupResponse.PawnCapacityMax;
		return (count >= max);
	}
	/// <summary>
	/// 宝珠の所持数が上限かを判定
	/// </summary>
	public static bool IsOverSphereCapacity() {
		// Same rule as IsOverPawnCapacity, applied to spheres: a count equal to the maximum
		// already returns true.
		var count = UserSphereFindByUserResponse.UserSphereCount;
		var max   = UserLookupResponse.SphereCapacityMax;
		return (count >= max);
	}
	#endregion

	#region Tutorial_Parameter
	/// <summary>
	/// チュートリアルステージ1に必ず必要な値の受け渡し
	/// </summary>
	public static void TutorialStage1Setteing() {
		// Sets every value the quest screens read for the first tutorial stage, so the tutorial
		// can start a battle without the normal selection screens. Only the stage number and
		// TutorialNum differ from TutorialStage2Setteing.
		BattleType = Constants.BattleNum.NORMAL;
		TutorialNum = Constants.TutorialNum.STAGE_1;
		SelectedChapterNo = Constants.Tutorial.CHAPTER_NO;
		SelectedEpisodeNo = Constants.Tutorial.EPISODE_NO;
		SelectedStageNo = Constants.Tutorial.STAGE1_NO;
		SelectedLevelIndex = Constants.Tutorial.LEVEL_INDEX;
		SelectedBattleTeamNo = Constants.Tutorial.TEAM_NO;
	}
	/// <summary>
	/// チュートリアルステージ2に必ず必要な値の受け渡し
	/// </summary>
	public static void TutorialStage2Setteing() {
		// Same selection as stage 1, except TutorialNum and SelectedStageNo, which point at the
		// second tutorial stage.
		BattleType = Constants.BattleNum.NORMAL;
		TutorialNum = Constants.TutorialNum.STAGE_2;
		SelectedChapterNo = Constants.Tutorial.CHAPTER_NO;
		SelectedEpisodeNo = Constants.Tutorial.EPISODE_NO;
		SelectedStageNo = Constants.Tutorial.STAGE2_NO;
		SelectedLevelIndex = Constants.Tutorial.LEVEL_INDEX;
		SelectedBattleTeamNo = Constants.Tutorial.TEAM_NO;
	}
	#endregion

	#region Convert_DataSet
	/// <summary>
	/// ユーザーパワーマスターデータをゲーム仕様領域に変換処理
	/// </summary>
	public static Game_Pawn_TableJson GamePawnTableJsonFromMaster(UserBox_UserPawn_TableJson userPawn) {
		// Deep-copies the master pawn so the status and skill fields set below do not change the
		// cached PawnGetAllResponse entry. FindIndex returns -1 when pawn_id is unknown, and
		// indexing with -1 throws ArgumentOutOfRangeException; every lookup in this method behaves
		// the same way.
		Game_Pawn_TableJson gamePawn = CopyUtility.DeepCopy(
						   PawnGetAllResponse.PawnList[PawnGetAllResponse.PawnList.FindIndex(
							c => c.id == userPawn.pawn_id)]
					);
		// Per-level stats are keyed by the level as a string, so level 5 reads the entry "5".
		var levelData = gamePawn.matrix_of_level[userPawn.level_normal.ToString()] as Dictionary<string, object>;
		// Gold and experience bonuses scale with level: a price of 100 at level 5 gives gold_add
		// 500, and an experience add of 20 gives experience_add 100.
		gamePawn.data.status = new Pawn_Status_DataJson() {
			attack = ComUtil.NumberFromObject(levelData["attack"]),
			vitality = ComUtil.NumberFromObject(levelData["vitality"]),
			recovery = ComUtil.NumberFromObject(levelData["recovery"]),
			experience = userPawn.experience,
			experience_add = gamePawn.data.experience.add * userPawn.level_normal,
			gold_add = gamePawn.data.price * userPawn.level_normal,
			level = userPawn.level_normal,
		};

		gamePawn.group = PawnGroupAllResponse.PawnGroupList[PawnGroupAllResponse.PawnGroupList.FindIndex(
								c => c.id == gamePawn.group_id)];

		// Only a limit bonus of type "sphere" gets its sphere and sphere group attached; any other
		// type leaves limit_bonus null.
		if(gamePawn.group.data.limit_bonus.type.Equals("sphere")) {
			gamePawn.group.limit_bonus = SphereAllResponse.SphereList[SphereAllResponse.SphereList.FindIndex(
								c => c.id == gamePawn.group.data.limit_bonus.item_id)];
			gamePawn.group.limit_bonus.group = SphereGroupAllResponse.SphereGroupList[SphereGroupAllResponse.SphereGroupList.FindIndex(
								c => c.id == gamePawn.group.limit_bonus.group_id)];
		}
		else {
			gamePawn.group.limit_bonus = null;
		}

		// A skill id of 0 or less means no skill. The skill holder is always created, with normal
		// and leader left null when absent, so callers can test gamePawn.skill.normal without
		// first checking gamePawn.skill.
		if(gamePawn.data.skill.normal > 0 || gamePawn.data.skill.leader > 0) {
			gamePawn.skill = new Game_Pawn_Skill_TableJson(){
				normal = null,
				leader = null,
			};
			if(gamePawn.data.skill.normal > 0) {
				gamePawn.skill.normal = new Game_Pawn_Skill_Normal_TableJson(){
					skill = new Game_Skill_TableJson(),
					group = new Game_Skill_Group_TableJson(),
				};
				gamePawn.skill.normal.skill = SkillAllResponse.SkillList[SkillAllResponse.SkillList.FindIndex(
								c => c.id == gamePawn.data.skill.normal)];
				gamePawn.skill.normal.group = SkillGroupAllResponse.result.list[
								SkillGroupAllResponse.result.list.FindIndex(
								c => c.id == gamePawn.skill.normal.skill.group_id)];
			}

			// Leader skills also resolve a condition from SkillConditionAllResponse, while normal
			// skills get only a skill and a group.
			if(gamePawn.data.skill.leader > 0) {
				gamePawn.skill.leader = new Game_Pawn_Skill_Leader_TableJson(){
					skill = new Game_Skill_TableJson(),
					group = new Game_Skill_Group_TableJson(),
				};
				gamePawn.skill.leader.skill = SkillAllResponse.SkillList[SkillAllResponse.SkillList.FindIndex(
							c => c.id == gamePawn.data.skill.leader)];
				gamePawn.skill.leader.group = SkillGroupAllResponse.result.list[SkillGroupAllResponse.result.list.FindIndex(
							c => c.id == gamePawn.skill.leader.skill.group_id)];
				gamePawn.skill.leader.condition = SkillConditionAllResponse.result.list[SkillConditionAllResponse.result.list.FindIndex(
							c => c.id == gamePawn.skill.leader.skill.condition_id)];
			}
		}
		else {
			gamePawn.skill = new Game_Pawn_Skill_TableJson(){
				normal = null,
				leader = null,
			};
		}

		return gamePawn;
	}
	/// <summary>
	/// 宝珠マスターデータをゲーム仕様領域に変換処理
	/// </summary>
	public static Game_Sphere_TableJson GameSphereTableJsonFromMaster(int? sphereId) {
		var gameSphere = new Game_Sphere_TableJson();
		// Returns the sphere master entry whose id equals sphereId. An unknown id makes FindIndex
		// return -1, and the indexer then throws ArgumentOutOfRangeException.
		gameSphere = SphereAllResponse.SphereList[SphereAllResponse.SphereList.FindIndex(
							c => c.id == sphereId)];

		return gameSphere;
	}
	/// <summary>
	/// 宝珠グループマスターデータをゲーム仕様領域に変換処理
	/// </summary>
	public static Game_SphereGroup_TableJson GameSphereGroupTableJsonFromMaster(int? sphereId) {
		var gameSphereGroup = new Game_SphereGroup_TableJson();
		// The argument is compared with sphere group ids, so callers pass a group id here despite
		// the parameter name. An unknown id throws as in the method above.
		gameSphereGroup = SphereGroupAllResponse.SphereGroupList[SphereGroupAllResponse.SphereGroupList.FindIndex(
							c => c.id == sphereId)];

		return gameSphereGroup;
	}
	#endregion

	#region Sort_List
	public static void SortUserPawn() {
		// Sorts the cached user pawn list in place by the saved SortType, so every screen reading
		// UserPawnFindByUserResponse.UserPawnList sees the new order. An unlisted SortType leaves
		// the order alone, and because List.Sort is not stable, pawns that compare equal may swap.
		switch(SortType) {
		case Constants.SortNum.ATTRIBUTE:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.AttributeCompare());
			break;
		case Constants.SortNum.RACE:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.RaceCompare());
			break;
		case Constants.SortNum.RARITY:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.RarityCompare());
			break;
		case Constants.SortNum.LEVEL:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.LevelCompare());
			break;
		case Constants.SortNum.COST:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.CostCompare());
			break;
		case Constants.SortNum.VITAL:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.VitalCompare());
			break;
		case Constants.SortNum.ATTACK:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.AttackCompare());
			break;
		case Constants.SortNum.RECOVER:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.RecoveryCompare());
			break;
		case Constants.SortNum.LATEST:
			UserPawnFindByUserResponse.UserPawnList.Sort(new CharaSort.LatestCompare());
			break;
		default:
			break;
		}
	}
	#endregion




	#region Response_Acquisition_Variables

	/// <summary>
	/// 過去取得したデータの初期化
	/// パネル起動後に適時呼ばれるのでここにセットを行う
	/// Response変数をNullにして、パネル表示時に初期化する
	/// </summary>
	public static void InitResponseVariable() {
		//null以外になっている値を一度にクリアするかわりにResponse末尾のデータをクリアすることにする
		var type = typeof(DataManager);
		//Response変数の走査
		var fields = type.GetMembers(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
		// GetMembers returns properties and also their accessor methods. Names like
		// get_HelloResponse also end in "Response", but GetProperty finds no property by that
		// name, so they are skipped. Public static properties outside this rule, such as
		// RaidEvent, keep their values.
		foreach(var field in fields) {
			var name = field.Name;
			//Responseがついた変数名でかつ
			if(name.EndsWith("Response")) {
				// Every matching property is cleared, including master data such as
				// PawnGetAllResponse, StoryMastarDataResponse and SkillAllResponse. The lookup and
				// conversion methods above therefore throw until those responses are set again.
				var prop = type.GetProperty(name);
				//プロパティ変数が存在した場合Null(指定なし)でクリア
				if(prop != null) {
					// For a static property the target argument is ignored, so passing the Type
					// object works; null is written through the public setter.
					prop.SetValue(type, null, null);
					GFTLog.D("Set Null:" + name );
				}
			}
		}
	}

	//フレンド関係
	public static DorrotoGiftFriendDestroyResponse FriendDestroyResponse { get; set; }
	public static DorrotoGiftFriendFindByUserResponse FriendFindByUserResponse { get; set; }
	public static DorrotoGiftFriendRequestCancelResponse FriendRequestCancelResponse { get; set; }

	public static DorrotoGiftFriendFindBPFriendResponse FriendFindBPFriendResponse { get; set; }
	public static DorrotoGiftFriendSendBPResponse FriendSendBPResponse { get; set; }
	public static DorrotoGiftFriendSendBPAllResponse FriendSendBPAllResponse { get; set; }
	public static DorrotoGiftFriendSendCouponResponse FriendSendCouponResponse { get; set; }

	public static DorrotoGiftFriendRequestSubmitResponse FriendRequestSubmitResponse { get; set; }
	public static DorrotoGiftFriendRequestAcceptResponse FriendRequestAcceptResponse { get; set; }
	public static DorrotoGiftFriendRequestRejectResponse FriendRequestRejectResponse { get; set; }
	public static DorrotoGiftFriendRequestFindByRequestListResponse FriendRequestFindByRequestListResponse { get; set; }
	public static DorrotoGiftFriendRequestFindCodeSearchResponse FriendRequestFindCodeSearchResponse { get; set; }

	//ガチャ関連
	public static DorrotoGiftGachaFindActiveResponse GachaFindActiveResponse { get; set; }
	public static DorrotoGiftGachaPlay1Response GachaPlay1Response { get; set; }
	public static DorrotoGiftGachaPlay10Response GachaPlay10Response { get; set; }

	//ハロー
	public static DorrotoGiftHelloResponse HelloResponse { get; set; }


	//対人戦
	public static DorrotoGiftMultiplayLookupResponse MultiplayLookupResponse { get; set; } //対戦ユーザー情報を取得
	public static DorrotoGiftMultiplayChallengeResponse MultiplayChallengeResponse { get; set; } //対戦開始
	public static DorrotoGiftMultiplayAttackResponse MultiplayAttackResponse { get; set; } //対戦結果送信（攻撃側完了時）
	public static DorrotoGiftMultiplayHelpResponse MultiplayHelpResponse { get; set; } //対戦結果送信（防御側完了時）
	public static DorrotoGiftMultiplayReceiveLogResponse MultiplayReceiveLogResponse { get; set; } //最新戦の結果を取得
	public static DorrotoGiftMultiplayBattleEndResponse MultiplayBattleEndResponse { get; set; } //対戦終了（プレイヤー）
	public static DorrotoGiftMultiplayBattleContinueResponse MultiplayBattleContinueResponse { get; set; } //対戦続行（プレイヤー）
	public static DorrotoGiftMultiplayBattleLogResponse MultiplayBattleLogResponse { get; set; } //対戦履歴取得
	public static DorrotoGiftMultiplayBattleRewardResponse MultiplayBattleRewardResponse { get; set; } //対戦報酬取得
	public static DorrotoGiftMultiplayRankingResponse MultiplayRankingResponse { get; set; } //友達ランキングを取得
	public static DorrotoGiftMultiplayRecordingResponse MultiplayRecordingResponse { get; set; } //対戦ログ取得
	public static DorrotoGiftMultiplayBattleRequestResponse MultiplayBattleRequestResponse { get; set; } //対戦相手の指名 

	//マスター取得関連
	public static DorrotoGiftPawnGetAllResponse PawnGetAllResponse { get; set; }
	public static DorrotoGiftPawnGroupAllResponse PawnGroupAllResponse { get; set; }
	public static DorrotoGiftPawnTagAllResponse PawnTagAllResponse { get; set; }
	/// <summary>
	/// This is the source tree for SelectPlayQuestData, SelectQuestData and EventBannerUrlList; the
	/// property name drops the NoData part of its type name.
	/// </summary>
	public static DorrotoGiftPlayQuestFindAllQuestWithPlayStatusNoDataResponse PlayQuestFindAllQuestWithPlayStatusResponse { get; set; }

	//クエスト
	public static DorrotoGiftQuestPlayResponse QuestPlayResponse { get; set; }
	public static DorrotoGiftQuestCompleteResponse QuestCompleteResponse { get; set; }
	public static DorrotoGiftQuestExitResponse QuestExitResponse { get; set; }
	public static DorrotoGiftQuestContinueResponse QuestContinueResponse { get; set; }

	//スキル
	public static DorrotoGiftSkillAllResponse SkillAllResponse { get; set; }
	public static DorrotoGiftSkillConditionAllResponse SkillConditionAllResponse { get; set; }
	public static DorrotoGiftSkillGroupAllResponse SkillGroupAllResponse { get; set; }

	//宝珠関連
	public static DorrotoGiftSphereAllResponse SphereAllResponse { get; set; }
	public static DorrotoGiftSphereGroupAllResponse SphereGroupAllResponse { get; set; }

	//ストーリー
	public static DorrotoGiftStoryAllResponse StoryAllResponse { get; set; }

	//ユーザー取得系
	public static DorrotoGiftUserSignInResponse UserSignInResponse { get; set; }
	public static DorrotoGiftUserSignUpResponse UserSignUpResponse { get; set; }
	public static DorrotoGiftUserSetResponse UserSetResponse { get; set; }
	/// <summary>
	/// Supplies PawnCapacityMax and SphereCapacityMax to IsOverPawnCapacity and
	/// IsOverSphereCapacity.
	/// </summary>
	public static DorrotoGiftUserLookupResponse UserLookupResponse { get; set; }

	//助っ人
	public static DorrotoGiftUserFindHelperResponse UserFindHelperResponse { get; set; }
	public static DorrotoGiftUserLookupByCodeResponse UserLookupByCodeResponse { get; set; }

	//各パーツに関する前バージョンよりの実装テーブルデータ
	public static DorrotoGiftUserSwearWordCheckResponse UserSwearWordCheckResponse { get; set; }
	public static DorrotoGiftUserDataRecoverStaminaResponse UserDataRecoverStaminaResponse { get; set; }
	public static DorrotoGiftUserDataRecoverBpResponse UserDataRecoverBpResponse { get; set; }
	public static DorrotoGiftUserDataBadgeResponse UserDataBadgeResponse { get; set; }
	public static DorrotoGiftUserExtensionGetResponse UserExtensionGetResponse { get; set; }
	public static DorrotoGiftUserExtensionRunResponse UserExtensionRunResponse { get; set; }
	//マイキャラ関連
	public static DorrotoGiftUserPawnFindByUserResponse UserPawnFindByUserResponse { get; set; }
	public static DorrotoGiftUserPawnSellResponse UserPawnSellResponse { get; set; }
	public static DorrotoGiftUserPawnToggleFavoriteResponse UserPawnToggleFavoriteResponse { get; set; }
	public static DorrotoGiftUserPawnBookGetResponse UserPawnBookGetResponse { get; set; }
	public static DorrotoGiftUserPawnSyncStrengthenResponse UserPawnSyncStrengthenResponse { get; set; }
	public static DorrotoGiftUserPawnSyncEvolveResponse UserPawnSyncEvolveResponse { get; set; }
	//プレゼント関係
	public static DorrotoGiftUserPresentAcceptResponse UserPresentAcceptResponse { get; set; }
	public static DorrotoGiftUserPresentFindByUserExResponse UserPresentFindByUserExResponse { get; set; }
	//所有宝珠
	public static DorrotoGiftUserSphereFindByUserResponse UserSphereFindByUserResponse { get; set; }
	public static DorrotoGiftUserSphereSellResponse UserSphereSellResponse { get; set; }
	public static DorrotoGiftUserPawnEditSphereResponse UserPawnEditSphereResponse { get; set; }
	//チーム関連
	public static DorrotoGiftUserTeamOrganizeResponse UserTeamOrganizeResponse { get; set; }
	public static DorrotoGiftUserTeamGetAllResponse UserTeamGetAllResponse { get; set; }
	public static DorrotoGiftUserTeamOrganizeMultipleResponse UserTeamOrganizeMultipleResponse { get; set; }
	public static DorrotoGiftUserPawnSyncIsValidCampaignResponse UserPawnSyncIsValidCampaignResponse { get; set; }
	//開催中ミッション関連
	public static DorrotoGiftMissionActivityFindByUserResponse MissionActivityFindByUserResponse { get; set; }
	public static DorrotoGiftMissionActivityAcceptResponse MissionActivityAcceptResponse { get; set; }
	//商品種別
	public static DorrotoGiftProductPurchaseAtAppStoreResponse ProductPurchaseAtAppStoreResponse { get; set; }
	public static DorrotoGiftProductPurchaseAtGoogleStoreResponse ProductPurchaseAtGoogleStoreResponse { get; set; }
	public static DorrotoGiftProductPurchaseAtGoldResponse ProductPurchaseAtGoldResponse { get; set; }
	public static DorrotoGiftProductQuestLimitedShopResponse ProductQuestLimitedShopResponse { get; set; }
	public static DorrotoGiftProductLoginLimitedShopResponse ProductLoginLimitedShopResponse { get; set; }
	/// <summary>
	/// Two shop lists share one response type and are kept apart only by property name; both are
	/// cleared by InitResponseVariable.
	/// </summary>
	public static DorrotoGiftProductGetResponse ProductGetCrystalShopResponse { get; set; }
	public static DorrotoGiftProductGetResponse ProductGetLimitedShopResponse { get; set; }
	//ユーザー引き継ぎ関係
	public static DorrotoGiftUserMigrationGetCodeResponse UserMigrationGetCodeResponse { get; set; }
	public static DorrotoGiftUserMigrationUseCodeResponse UserMigrationUseCodeResponse { get; set; }
	public static DorrotoGiftUserMigrationUseCodeByUnsignedUserResponse UserMigrationUseCodeByUnsignedUserResponse { get; set; }
	//お知らせ関係
	public static DorrotoGiftInformationGetResponse InformationGetResponse { get; set; }
	public static DorrotoGiftInformationSawResponse InformationSawResponse { get; set; }
	//ユーザー毎のログインボーナス関係
	public static DorrotoGiftUserHistorySignInFindLoginBonusResponse UserHistorySignInFindLoginBonusResponse { get; set; }
	public static DorrotoGiftUserHistorySignInFireLoginBonusResponse UserHistorySignInFireLoginBonusResponse { get; set; }
	//クーポン受け取り
	public static DorrotoGiftUserGiftCouponListUpAddResponse UserGiftCouponListUpAddResponse { get; set; }
	public static DorrotoGiftUserGiftCouponListUpReceiveResponse UserGiftCouponListUpReceiveResponse { get; set; }
	//クーポン履歴
	public static DorrotoGiftUserGiftCouponHistoryListUpAddedResponse UserGiftCouponHistoryListUpAddedResponse { get; set; }
	public static DorrotoGiftUserGiftCouponHistoryListUpSentResponse UserGiftCouponHistoryListUpSentResponse { get; set; }
	public static DorrotoGiftUserGiftCouponHistoryListUpUsedResponse UserGiftCouponHistoryListUpUsedResponse { get; set; }
	//運営プレゼント
	public static DorrotoGiftUserGiftReadResponse UserGiftReadResponse { get; set; }
	public static DorrotoGiftUserGiftCountUnreadResponse UserGiftCountUnreadResponse { get; set; }
	//クーポン登録(家族招待クーポン)
	public static DorrotoGiftUserGiftUseCouponResponse UserGiftUseCouponResponse { get; set; }
	//マスターデータ
	public static DorrotoGiftMasterGetAllResponse MasterGetAllResponse { get; set; }
	public static DorrotoGiftMasterUpdateCheckResponse MasterUpdateCheckResponse { get; set; }
	#endregion

	#region New_User_Login_Value

	/// <summary>
	/// USERデータのuser_id
	/// </summary>
	public static int user_id { get; set; }
	/// <summary>
	/// USERデータのuser_code
	/// </summary>
	public static string user_code { get; set; }
	/// <summary>
	/// USERデータのuser_name
	/// </summary>
	public static string user_name { get; set; }
	/// <summary>
	/// USERデータのcomment
	/// </summary>
	public static string comment { get; set; }
	/// <summary>
	/// USERデータのtoken
	/// </summary>
	public static string secret { get; set; }
	/// <summary>
	/// authorize Token
	/// </summary>
	public static string user_token { get; set; }
	/// <summary>
	/// LOGIN本際、オブジェクトに入れておく
	/// </summary>
	public static long login_bonus_datetime { get; set; }
	/// <summary>
	/// 現状のプッシュ通知の設定
	/// </summary>
	public static bool use_push_notification { get; set; }
	/// <summary>
	/// USERデータが存在しない場合NEWUSERと判断
	/// </summary>
	public static bool IsNewUser() {
		// A user counts as new when user_code is null or empty. That is the state on a first
		// launch with no stored key, or after ClearPlayerPrefs followed by LoadPlayerPrefs.
		return string.IsNullOrEmpty(user_code);
	}
	/// <summary>
	/// 認証プロセス secret
	/// </summary>
	public static string auth_client_secret { get; set; }
	#endregion








	#region Save_&_Load

	/// <summary>
	/// PlayerPrefsにキャッシュされたデータの展開
	/// 通常起動後に1回だけ呼ばれる
	/// </summary>
	public static void LoadPlayerPrefs() {
		// PlayerPrefs returns 0 or an empty string for missing keys, so a fresh install loads
		// user_id 0 and an empty user_code.
		user_id = PlayerPrefs.GetInt("USER_ID");
		user_code = PlayerPrefs.GetString("USER_CODE");
		user_name = PlayerPrefs.GetString("USER_NAME");
		comment = PlayerPrefs.GetString("USER_COMMENT");
		user_token = PlayerPrefs.GetString("USER_TOKEN");
		secret = PlayerPrefs.GetString("SECRET");
		var time = PlayerPrefs.GetString("LOGIN_BONUS");
		// An empty LOGIN_BONUS, as written by ClearPlayerPrefs, leaves login_bonus_datetime at its
		// current value; a non-numeric string makes Convert.ToInt64 throw FormatException.
		if(!string.IsNullOrEmpty(time)) {
			login_bonus_datetime = Convert.ToInt64(time);
		}
		// Any non-zero stored value counts as enabled, though SavePlayerPrefs writes only 1 or 0.
		use_push_notification = (PlayerPrefs.GetInt("PUSH_NOTIFICATION") != 0);
	}
	/// <summary>
	/// 現在の情報をセーブ
	/// </summary>
	public static void SavePlayerPrefs() {
		// Writes the same keys LoadPlayerPrefs reads; login_bonus_datetime is stored as a decimal
		// string so LoadPlayerPrefs can parse it back.
		PlayerPrefs.SetInt("USER_ID", user_id);
		PlayerPrefs.SetString("USER_CODE", user_code);
		PlayerPrefs.SetString("USER_NAME", user_name);
		PlayerPrefs.SetString("USER_COMMENT", comment);
		PlayerPrefs.SetString("USER_TOKEN", user_token);
		PlayerPrefs.SetString("SECRET", secret);
		PlayerPrefs.SetString("LOGIN_BONUS", login_bonus_datetime.ToString());
		PlayerPrefs.SetInt("PUSH_NOTIFICATION", use_push_notification ? 1 : 0);
	}
	/// <summary>
	/// ログアウト時のクリア
	/// </summary>
	public static void ClearPlayerPrefs() {
		// USER_ID becomes -1 and the strings become empty. IsNewUser depends on USER_CODE being
		// empty after the next LoadPlayerPrefs, not on the id.
		PlayerPrefs.SetInt("USER_ID", -1);
		PlayerPrefs.SetString("USER_CODE", string.Empty);
		PlayerPrefs.SetString("USER_NAME", string.Empty);
		PlayerPrefs.SetString("USER_COMMENT", string.Empty);
		PlayerPrefs.SetString("USER_TOKEN", string.Empty);
		PlayerPrefs.SetString("SECRET", string.Empty);
		PlayerPrefs.SetString("LOGIN_BONUS", string.Empty);
		PlayerPrefs.SetInt("PUSH_NOTIFICATION", 0);
	}
	// ※サーバ切り替え用デバック用関数 本番では絶対に使わないこと
	public static void DebugBackupPlayerPrefs() {
		// Copies the current in-memory values, not the stored ones, into keys with a _BK suffix,
		// so unsaved changes in the fields are included.
		PlayerPrefs.SetInt("USER_ID_BK", user_id);
		PlayerPrefs.SetString("USER_CODE_BK", user_code);
		PlayerPrefs.SetString("USER_NAME_BK", user_name);
		PlayerPrefs.SetString("USER_COMMENT_BK", comment);
		PlayerPrefs.SetString("USER_TOKEN_BK", user_token);
		PlayerPrefs.SetString("SECRET_BK", secret);
		PlayerPrefs.SetString("LOGIN_BONUS_BK", login_bonus_datetime.ToString());
		PlayerPrefs.SetInt("PUSH_NOTIFICATION_BK", use_push_notification ? 1 : 0);
	}
	// ※サーバ切り替え用デバック用関数 本番では絶対に使わないこと
	public static void DebugRestorePlayerPrefs() {
		// Only rewrites the primary keys from the _BK copies; the static fields keep their values
		// until LoadPlayerPrefs runs again.
		PlayerPrefs.SetInt("USER_ID", PlayerPrefs.GetInt("USER_ID_BK"));
		PlayerPrefs.SetString("USER_CODE", PlayerPrefs.GetString("USER_CODE_BK"));
		PlayerPrefs.SetString("USER_NAME", PlayerPrefs.GetString("USER_NAME_BK"));
		PlayerPrefs.SetString("USER_COMMENT", PlayerPrefs.GetString("USER_COMMENT_BK"));
		PlayerPrefs.SetString("USER_TOKEN", PlayerPrefs.GetString("USER_TOKEN_BK"));
		PlayerPrefs.SetString("SECRET", PlayerPrefs.GetString("SECRET_BK"));
		PlayerPrefs.SetString("LOGIN_BONUS", PlayerPrefs.GetString("LOGIN_BONUS_BK"));
		PlayerPrefs.SetInt("PUSH_NOTIFICATION", PlayerPrefs.GetInt("PUSH_NOTIFICATION_BK"));
	}
	#endregion
}
