/*
 * Holds app-wide settings, the enums the UI and data code switch on, and dictionaries that turn
 * server strings into those enums or enums into display labels. Some arrays match an enum one
 * entry per value in the same order, so both sides must change together. Reading a dictionary by
 * indexer throws KeyNotFoundException for an unlisted key, and keys are case-sensitive.
 */
using System.Collections.Generic;

/// <summary>
/// アプリケーション共通の定数
/// </summary>
public static class Constants {
	#region Application
	/// <summary>
	/// フレームレート
	/// </summary>
	public const int FPS = 60;
	/// <summary>
	/// 共通アニメーション時間(秒)
	/// </summary>
	public const float ANIMATION_TIME = 0.3f;
	/// <summary>
	/// シーン遷移のフェード時間(秒)
	/// </summary>
	public const float SCENE_FADE_TIME = 0.5f;
	/// <summary>
	/// インジケーターのフェード時間(秒)
	/// </summary>
	public const float ACTIVITY_INDICATOR_FADE_TIME = 0.2f;
	/// <summary>
	/// ボタン連打防止時間(ミリ秒)
	/// </summary>
	public const int BUTTON_DISABLE_TIME = 500;
	/// <summary>
	/// ダウンロード画像の表示待ち時間(秒)
	/// </summary>
	public const float DLIMAGE_DISPLAY_WAIT_SECONDS = 0.1f;
	/// <summary>
	/// ログインボーナスの日付切り替え時刻
	/// </summary>
	public const int DATE_LOGIN_BONUS_HOUR = 4;
	public const int SetZero = 0;
	public const int MAX_MATERIALS_FOR_STRENGTHEN = 10;
	public const int MAX_MATERIALS_FOR_SELL = 10;
	/// <summary>
	/// マスターデータのキャッシュファイル名
	/// </summary>
	public const string MASTER_DATA_FILE_NAME = "master.dat";
	/// <summary>
	/// Both Resources path prefixes end in a slash so a file name can be appended directly, as
	/// ComUtil.SetItemIcon does.
	/// </summary>
	public const string RECOURCE_PREFABS_CANVAS_PATH = "Prefabs/Canvas/";
	public const string RESOURCE_COMMON_TEXTURE_PATH = "Textures/Common/";
	/// <summary>
	/// Sizes come in width and height pairs; main, middle and small are all 2:3, each half the one
	/// before.
	/// </summary>
	public const int ICON_IMAGE_SIZE_WIDTH = 128;
	public const int ICON_IMAGE_SIZE_HEIGHT = 128;
	public const int MAIN_IMAGE_SIZE_WIDTH = 640;
	public const int MAIN_IMAGE_SIZE_HEIGHT = 960;
	public const int MAIN_MIDDLE_IMAGE_SIZE_WIDTH = 320;
	public const int MAIN_MIDDLE_IMAGE_SIZE_HEIGHT = 480;
	public const int MAIN_SMALL_IMAGE_SIZE_WIDTH = 160;
	public const int MAIN_SMALL_IMAGE_SIZE_HEIGHT = 240;
	#endregion

	#region iTween
	/// <summary>
	/// Key strings for iTween argument hashtables, kept here so every caller spells them the same
	/// way.
	/// </summary>
	public const string ITWEEN_PARAM_POSITION = "position";
	public const string ITWEEN_PARAM_X = "x";
	public const string ITWEEN_PARAM_Y = "y";
	public const string ITWEEN_PARAM_Z = "z";
	public const string ITWEEN_PARAM_SCALE = "scale";
	public const string ITWEEN_PARAM_PATH = "path";
	public const string ITWEEN_PARAM_TIME = "time";
	public const string ITWEEN_PARAM_DELAY = "delay";
	public const string ITWEEN_PARAM_EASE_TYPE = "easetype";
	public const string ITWEEN_PARAM_LOOP_TYPE = "looptype";
	public const string ITWEEN_PARAM_FROM = "from";
	public const string ITWEEN_PARAM_TO = "to";
	public const string ITWEEN_PARAM_IS_LOCAL = "islocal";
	public const string ITWEEN_PARAM_ON_START = "onstart";
	public const string ITWEEN_PARAM_ON_START_TARGET = "onstarttarget";
	public const string ITWEEN_PARAM_ON_START_PARAMS = "onstartparams";
	public const string ITWEEN_PARAM_ON_UPDATE = "onupdate";
	public const string ITWEEN_PARAM_ON_UPDATE_TARGET = "onupdatetarget";
	public const string ITWEEN_PARAM_ON_COMPLETE = "oncomplete";
	public const string ITWEEN_PARAM_ON_COMPLETE_TARGET = "oncompletetarget";
	public const string ITWEEN_PARAM_ON_COMPLETE_PARAMS = "oncompleteparams";
	#endregion

	#region Navigation
	/// <summary>
	/// グローバルナビ(ボタンの並び順)
	/// </summary>
	public enum GlobalNaviNum {
		/// <summary>
		/// NONE follows the six buttons, so values 0 to 5 keep the button order.
		/// </summary>
		HOME,
		CHARA,
		SHOP,
		GACHA,
		FRIEND,
		GIFT,
		NONE
	}
	public enum BattleNum {
		/// <summary>
		/// NONE is 0, so an unset BattleNum field reads as NONE.
		/// </summary>
		NONE,
		NORMAL,
		EVENT,
		MULTI,
		HOME
	}
	/// <summary>
	/// チュートリアル状態 (STAGE_1 が初期値)
	/// </summary>
	public enum TutorialNum {
		/// <summary>
		/// STAGE_1 is 0, so default(TutorialNum) is STAGE_1, not NONE.
		/// </summary>
		STAGE_1,
		STAGE_2,
		NONE,
		START
	}
	public enum CharaNum {
		EDIT,
		LIST,
		STRENGTHEN,
		EVOLUTION,
		SELL,
		BOOK
	}
	/// <summary>
	/// 宝珠モード (SELECT はキャラ詳細からの装備選択 = EQUIPMENT)
	/// </summary>
	public enum SphereNum {
		LIST,
		SELL,
		EQUIPMENT,
		/// <summary>
		/// SELECT is an alias with the same value as EQUIPMENT: they compare equal and ToString may
		/// print either name.
		/// </summary>
		SELECT = EQUIPMENT
	}
	public enum FriendListNum {
		LIST,
		BP,
		GIFT
	}
	/// <summary>
	/// ガチャ種別 (先頭3つはガチャ画面のトグル CRYSTAL, GIFT, GOLD の並び)
	/// </summary>
	public enum GachaTypeNum {
		/// <summary>
		/// CRYSTAL_SINGLE, GIFT and GOLD_SINGLE are 0, 1 and 2 in toggle order; inserting a value
		/// before them shifts that mapping.
		/// </summary>
		CRYSTAL_SINGLE,
		GIFT,
		GOLD_SINGLE,
		CRYSTAL_BUNDLE,
		GOLD_BUNDLE,
		NONE
	}
	/// <summary>
	/// ダミーキャラ (負の値がダミー)
	/// </summary>
	public enum DummyPawnNum {
		/// <summary>
		/// Markers are 0 or negative, so any positive id can be told apart from all of them.
		/// </summary>
		None = 0,
		ADD = -1,
		RELEASE = -2,
		MATERIAL = -3,
		BOOK = -4,
		NOTHING = -5,
		NOHAD = -6,
		EVOLUTION = -7
	}
	/// <summary>
	/// ソート種別 (SORT_TEXT と同じ並び)
	/// </summary>
	public enum SortNum {
		/// <summary>
		/// Values 0 to 8 line up with SORT_TEXT; NONE is 9 and has no label there.
		/// </summary>
		ATTRIBUTE,
		RACE,
		RARITY,
		LEVEL,
		COST,
		VITAL,
		ATTACK,
		RECOVER,
		LATEST,
		NONE
	}
	/// <summary>
	/// Nine labels for the nine sort values before NONE; reordering one side without the other
	/// mislabels the sorts.
	/// </summary>
	public static readonly string[] SORT_TEXT = { "属性", "種族", "レア度", "レベル", "コスト", "HP", "攻撃力", "回復力", "入手順" };
	public enum ShareTypeNum {
		TWITTER,
		LINE,
		MAIL
	}
	public enum TextColorNum {
		/// <summary>
		/// WHITE is 0, so an unset color comes out white through TextUtil.TextWithColor.
		/// </summary>
		WHITE,
		YELLOW,
		BLUE,
		PURPLE
	}
	#endregion

	#region Chara
	public enum AttributeNum {
		/// <summary>
		/// No server string in AttributeDictonary maps to NONE.
		/// </summary>
		NONE,
		FIRE,
		WATER,
		WIND,
		LIGHT,
		DARK
	}
	/// <summary>
	/// Example: "red" gives FIRE and "purple" gives DARK.
	/// </summary>
	public static readonly Dictionary<string, AttributeNum> AttributeDictonary = new Dictionary<string, AttributeNum> {
		{ "red", AttributeNum.FIRE },
		{ "blue", AttributeNum.WATER },
		{ "green", AttributeNum.WIND },
		{ "yellow", AttributeNum.LIGHT },
		{ "purple", AttributeNum.DARK },
	};
	public enum RacesNum {
		NONE,
		SPIRIT,
		DEVIL,
		GOD,
		DRAGON
	}
	/// <summary>
	/// Server names differ from enum names here: "magical_beast" gives DEVIL and "divine_beast"
	/// gives GOD.
	/// </summary>
	public static readonly Dictionary<string, RacesNum> RaceDictonary = new Dictionary<string, RacesNum> {
		{ "spirit", RacesNum.SPIRIT },
		{ "magical_beast", RacesNum.DEVIL },
		{ "divine_beast", RacesNum.GOD },
		{ "dragon", RacesNum.DRAGON },
	};
	#endregion

	#region Item
	/// <summary>
	/// ComUtil.SetItemIcon lower-cases these names to build sprite paths, so renaming a value
	/// changes the file it loads.
	/// </summary>
	public enum PresentTypeNum {
		GOLD,
		CRYSTAL,
		CHARA,
		SPHERE,
		COUPON,
		BP,
		ITEM,
		EXPERIENCE,
		STAMINA
	}
	/// <summary>
	/// Three server strings all give CRYSTAL, so the original string can't be recovered from the
	/// enum.
	/// </summary>
	public static readonly Dictionary<string, PresentTypeNum> PresentTypeDictonary = new Dictionary<string, PresentTypeNum> {
		{ "gold", PresentTypeNum.GOLD },
		{ "crystal", PresentTypeNum.CRYSTAL },
		{ "crystal_free", PresentTypeNum.CRYSTAL },
		{ "crystal_purchased", PresentTypeNum.CRYSTAL },
		{ "pawn", PresentTypeNum.CHARA },
		{ "sphere", PresentTypeNum.SPHERE },
		{ "coupon", PresentTypeNum.COUPON },
		{ "bp", PresentTypeNum.BP },
		{ "item", PresentTypeNum.ITEM },
		{ "experience", PresentTypeNum.EXPERIENCE },
		{ "stamina", PresentTypeNum.STAMINA },
	};
	/// <summary>
	/// Has a label for all nine PresentTypeNum values, which ComUtil.MakeItemTitleText reads for
	/// each non-character type.
	/// </summary>
	public static readonly Dictionary<PresentTypeNum, string> PresentTitleResDictonary = new Dictionary<PresentTypeNum, string> {
		{ PresentTypeNum.GOLD, "ゴールド" },
		{ PresentTypeNum.CRYSTAL, "クリスタル" },
		{ PresentTypeNum.CHARA, "キャラ" },
		{ PresentTypeNum.SPHERE, "宝珠" },
		{ PresentTypeNum.COUPON, "ギフト券" },
		{ PresentTypeNum.BP, "BP" },
		{ PresentTypeNum.ITEM, "アイテム" },
		{ PresentTypeNum.EXPERIENCE, "経験値" },
		{ PresentTypeNum.STAMINA, "スタミナ" },
	};
	/// <summary>
	/// リザルトのキャラカードのセル
	/// </summary>
	public const PresentTypeNum RESULT_CELL_CHARA_CARD = PresentTypeNum.CHARA;
	public enum BonusQuestTypeNum {
		NONE,
		GOLD,
		EXPERIENCE
	}
	/// <summary>
	/// Unlike the attribute and race maps, "none" is an explicit key here.
	/// </summary>
	public static readonly Dictionary<string, BonusQuestTypeNum> BonusQuestTypeDictonary = new Dictionary<string, BonusQuestTypeNum> {
		{ "none", BonusQuestTypeNum.NONE },
		{ "gold", BonusQuestTypeNum.GOLD },
		{ "experience", BonusQuestTypeNum.EXPERIENCE },
	};
	public enum CouponTypeNum {
		NONE,
		URL,
		TEXT,
		AMAZON
	}
	/// <summary>
	/// No key gives NONE, which stays the default 0.
	/// </summary>
	public static readonly Dictionary<string, CouponTypeNum> CouponTypeDictonary = new Dictionary<string, CouponTypeNum> {
		{ "url", CouponTypeNum.URL },
		{ "text", CouponTypeNum.TEXT },
		{ "amazon", CouponTypeNum.AMAZON },
	};
	/// <summary>
	/// There is no NONE value, so BRONZE (0) is also the default.
	/// </summary>
	public enum PlayerRankNum {
		BRONZE,
		SILVER,
		GOLD,
		PLATINUM
	}
	public static readonly Dictionary<string, PlayerRankNum> GiftRankTypeDictonary = new Dictionary<string, PlayerRankNum> {
		{ "bronze", PlayerRankNum.BRONZE },
		{ "silver", PlayerRankNum.SILVER },
		{ "gold", PlayerRankNum.GOLD },
		{ "platinum", PlayerRankNum.PLATINUM },
	};
	public static readonly Dictionary<PlayerRankNum, string> GiftRankTypeResDictonary = new Dictionary<PlayerRankNum, string> {
		{ PlayerRankNum.BRONZE, "ブロンズ" },
		{ PlayerRankNum.SILVER, "シルバー" },
		{ PlayerRankNum.GOLD, "ゴールド" },
		{ PlayerRankNum.PLATINUM, "プラチナ" },
	};
	#endregion

	#region Shop
	public enum ShopTypeNum {
		CRYSTAL,
		LIMITED
	}
	public static readonly Dictionary<string, ShopTypeNum> ShopTypeDictonary = new Dictionary<string, ShopTypeNum> {
		{ "crystal", ShopTypeNum.CRYSTAL },
		{ "limited", ShopTypeNum.LIMITED },
	};
	public enum LimitedShopTypeNum {
		NONE,
		GOLD,
		YEN
	}
	/// <summary>
	/// Keys are capitalized, unlike the other maps, and both "Android" and "iOS" give YEN.
	/// </summary>
	public static readonly Dictionary<string, LimitedShopTypeNum> LimitedShopTypeDictonary = new Dictionary<string, LimitedShopTypeNum> {
		{ "Gold", LimitedShopTypeNum.GOLD },
		{ "Android", LimitedShopTypeNum.YEN },
		{ "iOS", LimitedShopTypeNum.YEN },
	};
	/// <summary>
	/// Includes NONE with an empty unit, so every LimitedShopTypeNum value has an entry.
	/// </summary>
	public static readonly Dictionary<LimitedShopTypeNum, string> LimitedShopUnitResDictonary = new Dictionary<LimitedShopTypeNum, string> {
		{ LimitedShopTypeNum.NONE, string.Empty },
		{ LimitedShopTypeNum.GOLD, "ゴールド" },
		{ LimitedShopTypeNum.YEN, "円" },
	};
	public enum GachaCategoryTypeNum {
		CRYSTAL,
		GOLD
	}
	public static readonly Dictionary<string, GachaCategoryTypeNum> GachaCategoryTypeDictonary = new Dictionary<string, GachaCategoryTypeNum> {
		{ "crystal", GachaCategoryTypeNum.CRYSTAL },
		{ "gold", GachaCategoryTypeNum.GOLD },
	};
	#endregion

	#region Information
	public enum InformationTypeNum {
		EVENT,
		NEWS,
		IMPORTANT
	}
	/// <summary>
	/// The server's "info" gives NEWS.
	/// </summary>
	public static readonly Dictionary<string, InformationTypeNum> InformationTypeDictonary = new Dictionary<string, InformationTypeNum> {
		{ "event", InformationTypeNum.EVENT },
		{ "info", InformationTypeNum.NEWS },
		{ "important", InformationTypeNum.IMPORTANT },
	};
	/// <summary>
	/// INFO has no entry in the link dictionary below; NONE is 0.
	/// </summary>
	public enum InformationInternalLinkTypeNum {
		NONE,
		QUEST,
		EVENT,
		GACHA,
		INFO,
		MULTI
	}
	/// <summary>
	/// お知らせ内部リンク ("info_{id}" は INFO)
	/// </summary>
	public static readonly Dictionary<string, InformationInternalLinkTypeNum> InformationInternalLinkTypeDictonary = new Dictionary<string, InformationInternalLinkTypeNum> {
		{ "quest", InformationInternalLinkTypeNum.QUEST },
		{ "event", InformationInternalLinkTypeNum.EVENT },
		{ "gacha", InformationInternalLinkTypeNum.GACHA },
		{ "multi", InformationInternalLinkTypeNum.MULTI },
	};
	#endregion

	#region Battle
	public static readonly string[] BATTLE_LEVEL_NAME = { "初級", "中級", "上級" };
	/// <summary>
	/// Pairs with BATTLE_LEVEL_NAME by index: 0 is easy, 1 normal, 2 hard.
	/// </summary>
	public static readonly string[] BATTLE_LEVEL_SERVER_NAME = { "easy", "normal", "hard" };
	/// <summary>
	/// 討伐状態 (NOW, ENEMY_ESCAPE, PLAYER_WIN)
	/// </summary>
	public static readonly string[] BATTLE_SUBDUING_NAME = { "now", "escape", "win" };
	/// <summary>
	/// BATTLE_LOG_NAME and BATTLE_LOG_TEXT have one entry per value in this order, so all three
	/// change together.
	/// </summary>
	public enum BATTLE_LOG_TYPE {
		RESCUE_INVITE,
		RESCUE_PARTICIPATE,
		PLAYER_ATTACK,
		RESCUE_ATTACK,
		ENEMY_ATTACK,
		RESCUE_WIN
	}
	/// <summary>
	/// PLAYER_ATTACK and RESCUE_ATTACK share "attack", so that name alone doesn't tell them apart.
	/// </summary>
	public static readonly string[] BATTLE_LOG_NAME = { "encounter", "join", "attack", "attack", "escape", "subjugation" };
	/// <summary>
	/// The two attack entries need a second argument for {1}; the others use only {0}.
	/// </summary>
	public static readonly string[] BATTLE_LOG_TEXT = {
		"{0}さんがボスに遭遇しました",
		"{0}さんが救援に参加しました",
		"{0}さんが{1}ダメージを与えました",
		"{0}さんが{1}ダメージを与えました",
		"{0}が逃げ出しました",
		"{0}さんがボスを討伐しました"
	};
	/// <summary>
	/// チュートリアルのクエスト
	/// </summary>
	public static class Tutorial {
		public const int CHAPTER_NO = 1;
		public const int EPISODE_NO = 1;
		public const int STAGE1_NO = 1;
		public const int STAGE2_NO = 2;
		/// <summary>
		/// Index 0 picks "初級" and "easy" from the level arrays.
		/// </summary>
		public const int LEVEL_INDEX = 0;
		public const int TEAM_NO = 1;
		public const string BATTLE_NAME = "チュートリアル";
		public const int BATTLE_VITAL = 0;
		public const int BATTLE_COUNT = 1;
	}
	#endregion
}
