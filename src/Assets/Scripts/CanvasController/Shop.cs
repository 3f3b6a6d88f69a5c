/*
 * Builds the shop screen. At Init it finds each shop button under this object by the GameObject
 * name mapped to its ShopButtonNum, hooks a throttled click handler to it, and sets the sale
 * badge, the limited-item timer and the Noah pass button from DataManager and NoahUtil. A tap
 * plays a sound and passes the button's enum value to navigationScript, if one is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using System.Collections.Generic;
using System.Linq;
using System;

public class Shop : CanvasBase {

	//ショップ画面の全種類
	public enum ShopButtonNum
	{
		BUY,
		VITAL,
		CHARA,
		BP,
		SPHERE,
		LIMITED,
		NOAH
	};

	//セール中かどうか
	[SerializeField]
	private GameObject nowOnSaleObject;
	//期間限定アイテム
	[SerializeField]
	private GameObject limitedShopGroup;
	//Noahパス
	[SerializeField]
	private GameObject noahPassGroup;

	private Dictionary<string, ShopButtonNum> shopButtonDictonary;
	//管理用ボタンリストの生成
	private List<GameObject> shopButtonArray; 

	//コンストラクタ
	public Shop()
	{
		//管理用ボタンリストの生成
		shopButtonArray = new List<GameObject>();

		// Keys must match the button GameObject names exactly: InitButton finds buttons by these
		// keys, and OnTappedShopButton turns the clicked button's name back into its enum value.
		shopButtonDictonary = new Dictionary<string, ShopButtonNum> {
			{"ButtonCrystalBuy",ShopButtonNum.BUY},
			{"ButtonVitalRecovery",ShopButtonNum.VITAL},
			{"ButtonCharaExtension",ShopButtonNum.CHARA},
			{"ButtonBPRecovery",ShopButtonNum.BP},
			{"ButtonSphereExtension",ShopButtonNum.SPHERE},
			{"ButtonLimitedShop",ShopButtonNum.LIMITED},
			{"ButtonNoahPass",ShopButtonNum.NOAH}
		};
	}

	//初期化処理
	protected override void Awake()
	{
		base.Awake();
	}

	public override void Init()
	{
		InitDisplay();
	}

	protected override void Start()
	{
		base.Start();
	}

	//フレーム更新の処理
	protected override void Update(){
		base.Update();
	}

	//表示周りの初期化処理
	private void InitDisplay()
	{
		//ボタンを管理用に取得する
		InitButton();

		nowOnSaleObject.SetActive(DataManager.ProductGetCrystalShopResponse.IsSale);

        //限定品
        if (DataManager.ProductGetLimitedShopResponse.ProductCount > 0)
        {
            // A MaxEndAt of zero or less means no end time is set, so the time window is hidden
            // instead of showing a countdown.
            if( DataManager.ProductGetLimitedShopResponse.MaxEndAt > 0 ){
                GameObjectHelper.FindDeep(limitedShopGroup, "TextLimitTime").GetComponent<Text>().text = string.Format("終了まで{0}", TextUtil.TextRed(TimeUtil.SecondsValueAfterDHMStringFromNow(DataManager.ProductGetLimitedShopResponse.MaxEndAt)));
            }else{
				// 終了日時が未登録の場合は終了日時を表示しない
                GameObjectHelper.FindDeep(limitedShopGroup, "ImageWindow").SetActive(false);
            }
        }
        else
        {
            // With no limited products the whole group is hidden, so neither the timer nor the
            // window is shown.
            limitedShopGroup.SetActive(false);
        }

		// Noah 状態取得
		GFTLog.D("Noah. Shop.InitDisplay OfferFlag = " + NoahUtil.OfferFlag, true);
		// Noahパス表示
		GameObjectHelper.FindDeep(noahPassGroup, "ButtonNoahPass").SetActive(NoahUtil.OfferFlag);
	}

	//ボタンを管理用に取得する
	private void InitButton()
	{
		//ショップ管理用enumのループ
		foreach (ShopButtonNum type in Enum.GetValues(typeof(ShopButtonNum))) {
			// Each enum value needs an entry in the dictionary, because First throws when no entry
			// matches; all seven values are listed.
			ShopButtonNum no = type;
			//ショップ管理用の辞書から名前からデータを取り出すループ
			GameObject button =  GameObjectHelper.FindDeep(transform, shopButtonDictonary.First(c => c.Value == no).Key, false);

			//管理用ボタンリストに追加する
			shopButtonArray.Add(button);
			
			//ボタンの押下を設定する
			Button buttonSwitch = button.GetComponent<Button>();
			// ThrottleFirst passes the first click and drops further clicks within
			// BUTTON_DISABLE_TIME milliseconds, so a quick double tap triggers one navigation.
			buttonSwitch.OnClickAsObservable().ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(c =>
			                                                                                                                   {
				OnTappedShopButton(buttonSwitch.name);
			}
			);
		}
	}

	//ボタンを押す
	public void OnTappedShopButton(string name){
		SoundManager.PlaySE(SeNum.UI_TAP);
		//ボタンイベント
		if(navigationScript != null)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that is not one of its
			// keys.
			navigationScript.OnTappedButtonShop(shopButtonDictonary[name]);
		}
	}
}
