/*
 * Shows the result of a character evolution. Awake caches the text and image controls and wires
 * the OK button. Init builds two CharaInfo lookups from DataManager.UserPawnSyncEvolveResponse.
 * Slidein plays a separate evolution animation first, and only its completion callback fills the
 * screen, slides it in and reselects the evolved pawn. The isAnimating flag is true from Slidein
 * until that callback finishes. OK hands control back to the character selection canvas.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class ResultEvolution : CanvasBase {

	[SerializeField]GameObject charaImage;

	[SerializeField] UnityEngine.UI.Button OKButton;


	#region UI elements

	Image elementImage ;
	Text charaName ;
	Image raceImage ;

	Text normalSkillLevel;
	Text normalSkillCost;
	Text normalSkillDescription;

	Text leaderSkillDescription;

	#endregion UI elements

	/// <summary>
	/// Maps each attribute to a sprite name under RESOURCE_COMMON_TEXTURE_PATH. An attribute with
	/// no entry here makes the indexer in SetUpCharaData throw KeyNotFoundException.
	/// </summary>
	Dictionary<Dorroto.PriveFenClient.PuzzleGame.Attribute, string> elementImageNameDictionary = new Dictionary<Dorroto.PriveFenClient.PuzzleGame.Attribute, string>(){
		{ Dorroto.PriveFenClient.PuzzleGame.Attribute.FIRE, "name_fire" },
		{ Dorroto.PriveFenClient.PuzzleGame.Attribute.WATER, "name_water" },
		{ Dorroto.PriveFenClient.PuzzleGame.Attribute.WIND, "name_wind" },
		{ Dorroto.PriveFenClient.PuzzleGame.Attribute.LIGHT, "name_light" },
		{ Dorroto.PriveFenClient.PuzzleGame.Attribute.DARK, "name_dark" },
	};

	/// <summary>
	/// Same scheme for races; a race missing from this map also throws when the screen is filled.
	/// </summary>
	Dictionary<Dorroto.PriveFenClient.PuzzleGame.Races, string> raceImageNameDictionary = new Dictionary<Dorroto.PriveFenClient.PuzzleGame.Races, string>(){
		{ Dorroto.PriveFenClient.PuzzleGame.Races.SPIRIT, "type_spirit" },
		{ Dorroto.PriveFenClient.PuzzleGame.Races.GOD, "type_divine" },
		{ Dorroto.PriveFenClient.PuzzleGame.Races.DEVIL, "type_magical" },
		{ Dorroto.PriveFenClient.PuzzleGame.Races.DRAGON, "type_dragon" },
	};


	// レアリティ最大値
	static int MAX_RARITY = 6;

	#region Unity event functions
	protected override void Awake()
	{
		base.Awake ();
		this.InitUI ();

		// ThrottleFirst passes the first click and drops any further clicks for
		// BUTTON_DISABLE_TIME milliseconds, so a double tap pops the canvas once.
		this.OKButton.OnClickAsObservable().ThrottleFirst(System.TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(c => {
			this.OnTappedOKButton();
		});
	}

	protected override void Start () 
	{
		base.Start ();
	}

	protected override void Update()
	{
		base.Update ();
	}

	/// <summary>
	/// Both are filled by Init. The evolution data drives rarity, image, element, race, name and
	/// skill level, while the skill data supplies skill cost and both skill descriptions.
	/// </summary>
	CharaInfo infoForEvolution;
	CharaInfo infoForSkill;

	public override void Init()
	{
		base.Init ();

		this.isAnimating = false;			

		// 進化結果、進化素材のキャラデータ検索用ID
		this.infoForEvolution = new CharaInfo();
		this.infoForSkill = new CharaInfo();

		if(DataManager.UserPawnSyncEvolveResponse != null && DataManager.UserPawnSyncEvolveResponse.result != null){
			// Builds the evolved character from the response pawn but keeps the normal skill level
			// of the currently selected pawn.
			this.infoForEvolution.SetOnlyChara(DataManager.UserPawnSyncEvolveResponse.result.pawn, DataManager.Select_Pawn.NormalSkillLevel);
			this.infoForSkill.SetPawnID((int)DataManager.UserPawnSyncEvolveResponse.result.pawn_id);
		}

		// A missing record is only logged. The screen still goes on and later reads whatever the
		// CharaInfo objects hold.
		if ((this.infoForEvolution.ExistCharaData) && 
			(this.infoForSkill.ExistCharaData)) {
			// NOP
		} else {
			GFTLog.D("NO TOO MATCH DATA", true);
		}

	}

	private bool isAnimating;

	public override void Slidein()
	{
		this.isAnimating = true;
		// Loads the animation canvas prefab by path each time; Play receives EndAnimation as its
		// completion callback.
		string path = Constants.RECOURCE_PREFABS_CANVAS_PATH + "CanvasCharaEvolutionAnim";
		GameObject obj = Instantiate(Resources.Load<GameObject>(path));
		CharaEvolutionAnim script = obj.GetComponent<CharaEvolutionAnim>();

		script.Play(EndAnimation);
	}

	private void EndAnimation()
	{
		// SetUpCharaData hides the ImageChara object while filling the screen, and then the
		// serialized charaImage is activated, so this order decides what is visible after the
		// animation.
		this.SetUpCharaData();
		this.charaImage.gameObject.SetActive(true);

		base.Slidein();
		this.isAnimating = false;

		//Syncに切り替えた時に、詳細上画面が白くなっていたので進化する前にselectPawnを入れる。
		DataManager.EvolveSelectPawn(DataManager.UserPawnSyncEvolveResponse.result.user_pawn_id);
	}


	/// <summary>
	/// Lets callers find out whether the evolution animation is still playing before acting on this
	/// canvas.
	/// </summary>
	public bool IsAnimating
	{
		get {
			return this.isAnimating;
		}
	}

	#endregion Unity event functions


	#region UI action

	private void OnTappedOKButton()
	{
		// With no navigation script, a tap does nothing at all.
		if (this.navigationScript != null) {
			//キャラ追加画面スキップ機能のため
			DataManager.PopSelectPawn(); //Apiからきていないので、キャラクター一覧読み込みで同期取る。
			this.navigationScript.PopCanvas(Navigation.CanvasNum.SELECT_CHARA);
		}
	}

	#endregion UI action

	#region sequence

	// 各 UI 要素の取得
	void InitUI()
	{
		// FindDeep searches by name below this object, so these names must stay unique in the
		// hierarchy.
		this.elementImage = GameObjectHelper.FindDeep (this.gameObject, "ImageCharaElement").GetComponent<Image>();
		this.charaName = GameObjectHelper.FindDeep (this.gameObject, "TextCharaName").GetComponent<Text>();
		this.raceImage = GameObjectHelper.FindDeep (this.gameObject, "ImageCharacterRace").GetComponent<Image>();

		this.normalSkillLevel = GameObjectHelper.FindDeep (this.gameObject, "TextSkillLevel").GetComponent<Text>();
		this.normalSkillCost = GameObjectHelper.FindDeep (this.gameObject, "TextSkillCost").GetComponent<Text>();
		// The two skill descriptions are found by explicit path under rootObject because both
		// groups contain a child named TextSkill.
		this.normalSkillDescription = GameObjectHelper.FindGameObject (this.rootObject, "ImageWindow/GroupNormalSkill/TextSkill").GetComponent<Text> ();

		this.leaderSkillDescription = GameObjectHelper.FindGameObject (this.rootObject, "ImageWindow/GroupLeaderSkill/TextSkill").GetComponent<Text> ();

	}

	private void SetUpCharaData()
	{
		// レアリティの適用
		var rarity = this.infoForEvolution.Rarity;
		// Turns on the first rarity stars. For example, rarity 4 sets Star1 to Star4 on and Star5
		// and Star6 off. A rarity of 0 or less turns all six off, and 6 or more turns all six on.
		for (int i = 0; i < MAX_RARITY; i++)
		{
			Toggle s = GameObjectHelper.FindDeep (this.gameObject, string.Format ("Star{0}", i + 1), true).GetComponent<Toggle> ();
			s.isOn = i < rarity;
		}
			
		// キャラクター画像のセット
		string charaImageUrl = this.infoForEvolution.MainImageUrl;
		Image charaImageImage = GameObjectHelper.FindDeep (this.gameObject, "ImageChara", true).GetComponent<Image> ();
		charaImageImage.sprite = DLImage.GetSprite(
			ComUtil.FilenameWithUrl(charaImageUrl),
			Constants.MAIN_MIDDLE_IMAGE_SIZE_WIDTH,
			Constants.MAIN_MIDDLE_IMAGE_SIZE_HEIGHT
		);
		charaImageImage.gameObject.SetActive(false); //アニメーションの時に、アニメーションが終わるまで非表示にしておく

		// 属性画像のセット
		var attri = Dorroto.PriveFenClient.PuzzleGame.EnumUtil.ValueOfAttribute(this.infoForEvolution.Element);
		this.elementImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + this.elementImageNameDictionary[attri]);

		// キャラクター名のセット
		this.charaName.text = this.infoForEvolution.CharaName;

		// 種族画像のセット
		var races = Dorroto.PriveFenClient.PuzzleGame.EnumUtil.ValueOfRaces (this.infoForEvolution.Race);
		this.raceImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + this.raceImageNameDictionary[races]);

		// 通常スキルあり
		if (this.HasNormalSkill ()) {
			this.ShowNormalSkillInfo ();
			// 通常スキルレベル
			this.normalSkillLevel.text = TextUtil.TextPink (this.infoForEvolution.NormalSkillLevel) + "/" + this.infoForEvolution.NormalSkillMaxLevel;
			// 通常スキルポイント
			this.normalSkillCost.text = TextUtil.TextYellow (this.infoForSkill.NormalSkillCost);
			// 通常スキル説明
			this.normalSkillDescription.text =  this.infoForSkill.NormalSkillDescription;
		} else {
			// Without a normal skill, the header reads "なし", the cost header is hidden and all
			// three values are blanked.
			this.HideNormalSkillInfo ();
			this.normalSkillLevel.text = string.Empty;
			this.normalSkillCost.text = string.Empty;
			this.normalSkillDescription.text =  string.Empty;
		}

		if (this.HasLeaderSkill ()) {
			// リーダースキル（説明）
			this.leaderSkillDescription.text =  this.infoForSkill.LeaderSkillDescription;
		} else {
			this.leaderSkillDescription.text =  string.Empty;
		}
	}

	private void ShowNormalSkillInfo()
	{
		GameObjectHelper.FindDeep (this.gameObject, "TextSkillLevelHeader", true).GetComponent<Text> ().text = "スキルLv：";
		GameObjectHelper.FindDeep (this.gameObject, "TextSkillCostHeader", true).SetActive(true);
	}

	private void HideNormalSkillInfo()
	{
		GameObjectHelper.FindDeep (this.gameObject, "TextSkillLevelHeader", true).GetComponent<Text> ().text = "なし";
		GameObjectHelper.FindDeep (this.gameObject, "TextSkillCostHeader", true).SetActive(false);
	}

	/// <summary>
	/// Both skill checks use user_pawn_id from the response, while infoForSkill is looked up by
	/// pawn_id.
	/// </summary>
	private bool HasNormalSkill(){
		return CharaInfo.IsHadNormalSkillPawn ((int)DataManager.UserPawnSyncEvolveResponse.result.user_pawn_id);
	}	

	private bool HasLeaderSkill(){
		return CharaInfo.IsHadLeaderSkillPawn ((int)DataManager.UserPawnSyncEvolveResponse.result.user_pawn_id);
	}	


	#endregion

}
