/*
 * Shows the outcome of a character strengthening. Init reads the sync strengthen response and the
 * currently selected pawn, then fills before and after values for six status rows, picks a success
 * label sprite and width, and loads the strengthened character's image. Slidein first plays a
 * separate animation canvas; the canvas itself slides in only when that animation's callback,
 * EndAnimation, runs, which also shows the character image, clears the material selection and
 * refreshes the selected pawn. Init must run before EndAnimation, because it captures
 * DataManager.Select_Pawn as the before state before UpdateSelectPawn refreshes it. The OK button
 * pops the strengthen canvas off the navigation stack.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UniRx;

/// <summary>
/// 育成結果キャンバス
/// </summary>
public class ResultStrengthen : CanvasBase
{
	//	
	//	Type
	//	
	#region UI構成に関連するデータ
	private enum StatusGroupNum
	{
		/// <summary>
		/// The order of these members sets the order in which Init fills the status rows, since it
		/// iterates Enum.GetValues; each member needs an entry in statusGroupNameDictionary or the
		/// lookup in Init throws.
		/// </summary>
		LEVEL,
		VITALITY,
		ATTACK,
		RECOVERY,
		SKILL_LEVEL,
		LIMIT_RATE,
	}
	private enum SuccessKind
	{
		/// <summary>
		/// NONE is the result when the success string is unrecognized; it has no entry in either
		/// label dictionary, and Init skips all setup when it is set.
		/// </summary>
		NONE = -1,
		NORMAL,
		GREAT,
		SUPER,
	}
	#endregion
	
	//	
	//	SerializeField
	//	
	#region Inspectorで入力された値
	/// <summary>
	/// キャラ画像
	/// </summary>
	[SerializeField] GameObject charaImage;
	
	/// <summary>
	/// OKボタン
	/// </summary>
	[SerializeField] Button OKButton;
	
	/// <summary>
	/// 成功度合い
	/// </summary>
	[SerializeField] Image successLabel;
	
	RectTransform labelTransform;
	#endregion
	
	//	
	//	Dictionary
	//	
	#region 引数に必要なデータ
	/// <summary>
	///  成功結果に合わせた画像リソースの辞書	
	/// </summary>
	Dictionary<SuccessKind, string> successLabelImageNameDictionary
		= new Dictionary<SuccessKind, string>() {
			{SuccessKind.NORMAL, "success_normal"},
			{SuccessKind.GREAT, "success_great"},
			{SuccessKind.SUPER, "success_super"},
	};
	
	
	/// <summary>
	/// 成功結果に合わせて成功フォントの幅を決める辞書
	/// </summary>
	Dictionary<SuccessKind, float> successLabelWidthDictionary
		= new Dictionary<SuccessKind, float>() {
			{SuccessKind.NORMAL, 232},
			{SuccessKind.GREAT, 320},
			{SuccessKind.SUPER, 348},
	};
	
	
	/// <summary>
	/// キャラクターの　ステータス　に関連するグループ名
	/// </summary>
	Dictionary<StatusGroupNum, string> statusGroupNameDictionary 
		= new Dictionary<StatusGroupNum , string>() {
			{StatusGroupNum.LEVEL, "GroupLevel"},
			{StatusGroupNum.VITALITY, "GroupHP"},
			{StatusGroupNum.ATTACK, "GroupAttack"},
			{StatusGroupNum.RECOVERY, "GroupRecover"},
			{StatusGroupNum.SKILL_LEVEL, "GroupSkillLevel"},
			{StatusGroupNum.LIMIT_RATE, "GroupLimit"},
		};
	#endregion
	
	//	
	//	Private
	//	
	#region 変数
	/// <summary>
	///  成功結果
	/// </summary>
	SuccessKind success = SuccessKind.NONE;
	
	/// <summary>
	/// Both are replaced in every Init: beforeChara becomes DataManager.Select_Pawn itself, and
	/// afterChara is filled from the response.
	/// </summary>
	CharaInfo beforeChara = new CharaInfo();
	CharaInfo afterChara = new CharaInfo();
	#endregion
	
	//	
	//	MonoBehaviour
	//	
	#region モノビヘイビアのデフォルトメソッド
	protected override void Awake()
	{
		base.Awake();
		
		// ThrottleFirst passes the first click and ignores further clicks for BUTTON_DISABLE_TIME
		// milliseconds, so a quick double tap pops the canvas only once.
		OKButton.OnClickAsObservable()
			.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
			.Subscribe(_ => {
				this.OnTappedOKButton();
			});
		
		//成功表記フォント
		successLabel = GameObjectHelper.FindDeep(gameObject, "ImageSuccessLabel").GetComponent<Image>();
		// successLabel has just been replaced by the object found by name, overriding the
		// Inspector value, and its RectTransform is cached so SetUpSuccessLabel can change only
		// the width.
		labelTransform = successLabel.GetComponent(typeof(RectTransform)) as RectTransform;
	}
	
	
	protected override void Start()
	{
		base.Start();
		
	}
	
	
	protected override void Update()
	{
		base.Update();
	}
	#endregion
	
	
	//	
	//	Public
	//	
	#region Canvasメソッド
	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		base.Init();
		
		isAnimating = false;
		beforeChara = new CharaInfo();
		afterChara  = new CharaInfo();
	
		
		// Without a response or a result, beforeChara and afterChara stay newly constructed and
		// success is not reset from its previous value.
		if(DataManager.UserPawnSyncStrengthenResponse!=null && DataManager.UserPawnSyncStrengthenResponse.result != null){
			var responce = DataManager.UserPawnSyncStrengthenResponse.result;
			if(DataManager.Select_Pawn.ExistCharaData){
				beforeChara = DataManager.Select_Pawn;
			}
			if(responce.after != null){
				afterChara.SetChara(responce.after);
			}
			
			//相性を確認して、成功リソースを出し分ける
			switch (responce.success){
			// Any string other than these three maps to NONE, which blocks the status setup below.
			case "normal" : success = SuccessKind.NORMAL; break;
			case "great" : success = SuccessKind.GREAT; break;
			case "super" : success = SuccessKind.SUPER; break;
			default: success = SuccessKind.NONE; break;
			}
		}
		
		
		//beforeChara・afterCharaともにデータが存在し、successのスキ確認が済んだら、ステータスをセットアップする
		if(beforeChara.ExistCharaData && afterChara.ExistCharaData
			&& success != SuccessKind.NONE){
			
			//ステータス数値をセットアップ
			foreach (StatusGroupNum num in Enum.GetValues(typeof(StatusGroupNum))){
				// Each status row gets its before value and then its after value, both written
				// into the same group object.
				GameObject groupObject = GameObjectHelper.FindDeep(gameObject,statusGroupNameDictionary[num] );
				
				this.SetUpStatusData(groupObject, num, this.StatusValue(beforeChara, num), false );
				this.SetUpStatusData(groupObject, num, this.StatusValue(afterChara,  num), true  );
			}
			SetUpSuccessLabel();
			SetUpCharaImage();
		}
		else{
			GFTLog.D ("NO TOO MATCH DATA");
		}
	}
	
	
	bool isAnimating = false;
	public bool IsAnimating{
		get{
			return this.isAnimating;
		}
	}
	
	/// <summary>
	/// Sets isAnimating and defers base.Slidein: the animation canvas prefab is loaded from
	/// Resources and instantiated, and EndAnimation is passed as its completion callback.
	/// </summary>
	public override void Slidein()
	{
		//演出は、演出前に行う。終わったら上に行く
		this.isAnimating = true;
		
		//ゲームオブジェクトを生成
		string path = Constants.RECOURCE_PREFABS_CANVAS_PATH+"CanvasCharaStrengthenAnim";
		GameObject animObject = (GameObject)GameObject.Instantiate( Resources.Load<GameObject>(path)  );
		CharaStrengthenAnim anim = animObject.GetComponent<CharaStrengthenAnim>();
		
		//完了時のデリゲーイトをセットして、スタートさせる
		anim.Play( EndAnimation );
		
	}
	
	
	/// <summary>
	/// The order matters: the canvas slides in, and the chosen materials are cleared before
	/// UpdateSelectPawn refreshes the selected pawn. isAnimating drops to false before any
	/// limit-break modal opens.
	/// </summary>
	void EndAnimation(){
		
		this.charaImage.gameObject.SetActive(true);
		
		base.Slidein();
	
		DataManager.SelectMaterialCharaList.Clear();
		DataManager.UpdateSelectPawn();
		
		this.isAnimating = false;
		
		//もしも上限突破した場合は、モーダルが呼ばれる
   	    if(DataManager.UserPawnSyncStrengthenResponse.Limit100Name != null){
			// A non-null Limit100Name opens the completion modal, with a close callback that does
			// nothing.
			string name = DataManager.UserPawnSyncStrengthenResponse.Limit100Name;
			ModalCommonOptions options = new ModalCommonOptions();
			options.closeButtonDelegate = ()=>{};
	        ModalCommon.ShowCompleteLimit(null, name, options);
		}
	}
	#endregion
	
	
	
	//	
	//	UnityEvent
	//	
	#region アクション
	/// <summary>
	/// OKボタンがタップされたとき
	/// </summary>
	void OnTappedOKButton()
	{
		// Without a navigation script, the tap does nothing.
		if (navigationScript != null) {
			this.navigationScript.PopCanvas( Navigation.CanvasNum.CHARA_STRENGTHEN );
		}
	}
	#endregion
	
	
	//	
	//	Private
	//	
		
	#region ステータスをセットアップ
	int StatusValue(CharaInfo info, StatusGroupNum num){
		// Maps a status row to the matching CharaInfo value; an enum value without a case returns
		// 0.
		switch (num){
		case StatusGroupNum.LEVEL : return info.CurrentLevel;
		case StatusGroupNum.VITALITY : return info.Vitality;
		case StatusGroupNum.ATTACK : return info.Attack;
		case StatusGroupNum.RECOVERY : return info.Recovery;
		case StatusGroupNum.SKILL_LEVEL : return info.NormalSkillLevel;
		case StatusGroupNum.LIMIT_RATE : return info.LimitRate;
		default: break;
		}
		return 0;
	}
	
	/// <summary>
	///  ステータス全般をセットアップする
	/// </summary>
	void SetUpStatusData(GameObject groupObject, StatusGroupNum num, int value, bool after){
		//ステータスグループのオブジェクトを持ってくる
		
		//数値
		
		string before_after = after ? "TextValueAfter" : "TextValueBefore";
		// Picks the before or after text child of the group, depending on the after flag.
		Text valueObject = GameObjectHelper.FindGameObject(groupObject,before_after ).GetComponent<Text>();
		
		//リミット突破率の場合は、少数入りで表記。それ以外はそのまま
		if(num == StatusGroupNum.LIMIT_RATE){
			// The value is shown as tenths of a percent: 1234 gives 1234 / 10 = 123 and 1234 % 10
			// = 4, displayed as 123.4%.
			valueObject.text = (value / 10).ToString() +"."+ (value % 10).ToString() +"%";
		}
		else{
			valueObject.text = value.ToString();
		}
		
		//afterの場所にだけ、強調色を付ける
		if(after){
			// Only the after value is wrapped by TextUtil.TextPink. Formatting happens first, so
			// the colour wraps the whole string, including any percent sign.
			valueObject.text = TextUtil.TextPink(valueObject.text);
		}
		
		
	}
	#endregion
	
	
	#region 成功事項
	/// <summary>
	/// Called only from Init after success has been checked against NONE, since NONE has no key in
	/// either dictionary. For example, GREAT loads success_great and sets the width to 320 while
	/// keeping the current height.
	/// </summary>
	void SetUpSuccessLabel(){
		successLabel.sprite = Resources.Load<Sprite>( Constants.RESOURCE_COMMON_TEXTURE_PATH+successLabelImageNameDictionary[success]);
		labelTransform.sizeDelta = new Vector2(successLabelWidthDictionary[success], labelTransform.sizeDelta.y );
	}
	#endregion
	
	/// <summary>
	/// Uses only the after character's main image, fetched through DLImage at the middle image
	/// size. The found image object is then deactivated; EndAnimation later activates the
	/// charaImage field's object.
	/// </summary>
	void SetUpCharaImage(){
		//画像をセットアップ。キャラは育成後のみ
		string filename = afterChara.MainImageUrl;
		Image charaImageImage = GameObjectHelper.FindDeep(gameObject, "ImageChara", true).GetComponent<Image>();
		string url = ComUtil.FilenameWithUrl(filename);
		
		charaImageImage.sprite = DLImage.GetSprite(url, 
			Constants.MAIN_MIDDLE_IMAGE_SIZE_WIDTH,
			Constants.MAIN_MIDDLE_IMAGE_SIZE_HEIGHT);
		
		charaImageImage.gameObject.SetActive(false);
	}
}
