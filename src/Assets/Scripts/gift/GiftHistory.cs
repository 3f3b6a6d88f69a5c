/*
 * Shows the gift history screen with three toggle tabs (acquired, sent, used) that share one table
 * view. InitTab finds each toggle by name, stores it in enum order and wires its change event.
 * Init switches on the initial tab, and each tab change resets the table and loads data for the
 * chosen tab. Scrolling is locked with LockScroll(1f) in Awake and in ScrollLock, and released by
 * ScrollUnlock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using UniRx;
using UniRx.Diagnostics;
using UnityEngine.UI;

public class GiftHistory : CanvasBase {
	// ヒストリータブ種別
	public enum HistoryTabNum {
		/// <summary>
		/// Declaration order matters: InitTab adds toggles in this order, and Init indexes
		/// giftListToggleArray by the enum value.
		/// </summary>
		ACQUISITION,
		SENT,
		USED,
	}

	// 初期表示タブ
	private static HistoryTabNum initTabNum = HistoryTabNum.ACQUISITION;

	// ギフトヒストリータブ
	private Dictionary<string, HistoryTabNum> giftListToggleDictonary = new Dictionary<string, HistoryTabNum>() {
		{"ToggleLeft",HistoryTabNum.ACQUISITION},
		{"ToggleCenter",HistoryTabNum.SENT},
		{"ToggleRight",HistoryTabNum.USED},
	};

	// トグルボタンの配置オブジェクトを格納した配列
	private List<GameObject> giftListToggleArray = new List<GameObject>();

	// クラス変数
	private HistoryTabNum currentNum;
	private GiftHistoryTableViewController tableView;

	protected override void Awake() {
		base.Awake();
		InitTab();

		//最初はまだスクロールを禁止する
		tableView = GameObjectHelper.FindDeep(transform, "TableView", false).gameObject.GetComponent<GiftHistoryTableViewController>();
		tableView.LockScroll(1f);
	}

	// DataManagerを初期化後に呼び出される
	public override void Init() {
		// 表示上は常にACQUISITION
		Toggle buttonAcquisition = giftListToggleArray[(int)InitToggleNum()].GetComponent<Toggle>();
		buttonAcquisition.isOn = InitToggle(InitToggleNum());

		// currentNum starts at its default, ACQUISITION, so while the initial tab is unchanged the
		// table is loaded here; OnTappedToggle would ignore that same tab.
		if (currentNum == InitToggleNum()) {
			SetUpTab(currentNum);
		}

	}

	private void InitTab() {
		// Enum.GetValues yields the values sorted, so each list index equals its enum value; First
		// throws if a value has no toggle name.
		foreach (HistoryTabNum num in Enum.GetValues(typeof(HistoryTabNum))) {
			// キャプチャ
			HistoryTabNum tmp = num;
			// ダイナミックロードしたトグルボタンオブジェクト取得
			GameObject obj = GameObjectHelper.FindDeep(transform, giftListToggleDictonary.First(c => c.Value == tmp).Key, false);
			// ダイナミックロードしたトグルボタンオブジェクト配列に格納
			giftListToggleArray.Add(obj);

			// トグルボタンにイベント設定
			Toggle toggle = obj.GetComponent<Toggle>();
			toggle.isOn = InitToggle(tmp);
			toggle.onValueChanged.AddListener(c => {
				OnTappedToggle(toggle.name, c);
			});

		}
	}

	private HistoryTabNum InitToggleNum() {
		return initTabNum;
	}

	private bool InitToggle(HistoryTabNum num) {
		return num == InitToggleNum() ? true : false;
	}

	public void OnTappedToggle(string name, bool isOn) {

		// Off events and re-selecting the current tab are ignored, so only the newly turned-on
		// toggle reloads the table.
		if (isOn && !giftListToggleDictonary[name].Equals(currentNum)) {
			SoundManager.PlaySE(SeNum.UI_TAP);
			SetUpTab(giftListToggleDictonary[name]);
			currentNum = giftListToggleDictonary[name];
		}
	}

	protected override void Start() {
		base.Start();
	}

	// Update is called once per frame
	protected override void Update() {
		base.Update();
	}

	//アニメーション終わるまでスクロールを禁止する。
	public override void ScrollLock() {
		if (tableView != null) {
			tableView.LockScroll(1f);
		}
	}

	public override void ScrollUnlock() {
		if (tableView != null) {
			tableView.UnlockScroll();
		}
	}

	// タブの中身をセットする
	private void SetUpTab(HistoryTabNum tab) {
		// TableViewにセット
		if (tableView != null) {
			tableView.ResetCellsAndPosition();
			tableView.LoadData(tab);
		}
	}
}
