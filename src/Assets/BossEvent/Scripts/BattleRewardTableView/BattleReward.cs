/*
 * Runs the battle reward list screen with three tabs, each tied to a toggle found by name. Awake
 * wires the toggles in enum order, turns on only the remembered initial tab, finds the table view
 * and locks its scroll. Init then re-asserts that toggle, and choosing a tab swaps the explanation
 * text and reloads the table. The initial tab is static, so every instance shares it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using UniRx;

/// <summary>
/// ギガギフトバトル報酬一覧のCanvasクラス
/// </summary>
public class BattleReward : CanvasBase
{
	/// <summary>
	/// タブの種類
	/// </summary>
	public enum RewardTabNum
	{
		VICTORY,
		CONTRIBUTION,
		RANKING
	}

	/// <summary>
	/// トグル名とタブ番号の辞書
	/// </summary>
	Dictionary<string, RewardTabNum> rewardToggleDictonary = new Dictionary<string, RewardTabNum>(){
		{"ToggleBattleVictoryReward",	RewardTabNum.VICTORY},
		{"ToggleContributionReward",	RewardTabNum.CONTRIBUTION},
		{"ToggleRankingReward", 		RewardTabNum.RANKING}
	};

	/// <summary>
	/// Filled in enum order, so a RewardTabNum cast to int indexes its toggle.
	/// </summary>
	List<GameObject> rewardToggleArray = new List<GameObject>();

	/// <summary>
	/// 現在選択中のタブ番号
	/// </summary>
	RewardTabNum currentNum;

    //タブを保持
    static  RewardTabNum initTabNum = RewardTabNum.VICTORY;


    /// <summary>
    /// 説明テキスト
    /// </summary>
    [SerializeField]
	private Text rewardExplain = null;

	BattleRewardTableViewController tableView; //!< tableView

	/// <summary>
	/// 初期化
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
        //初期化
		InitTab ();
		// tableView
		tableView = GameObjectHelper.FindDeep(this.transform, "TableView", false).gameObject.GetComponent<BattleRewardTableViewController>();

        //スクロールロック
        tableView.LockScroll(1.0f);
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init()
	{
		base.Init ();

		//Toggleの初期化
		Toggle t = rewardToggleArray[(int)InitToggleNum()].GetComponent<Toggle>();
		t.isOn = InitToggle (InitToggleNum ());
		// currentNum starts at the enum default VICTORY, so when the initial tab is also VICTORY
		// the toggle handler treats it as unchanged; this call loads its content instead.
		if (currentNum == InitToggleNum ()) {
			SetUpTab (currentNum);
		}
	}

	/// <summary>
	/// 表示タブ初期設定
	/// </summary>
	void InitTab()
	{
		var values = Enum.GetValues(typeof(RewardTabNum));

		foreach (RewardTabNum num in values) {
			GameObject button = GameObjectHelper.FindDeep (this.transform, rewardToggleDictonary.First (c => c.Value == num).Key, false);
			rewardToggleArray.Add (button);

			Toggle toggle = button.GetComponent<Toggle> ();

			toggle.isOn = InitToggle (num);
			// Each listener captures its own toggle, whose name must be a dictionary key.
			toggle.onValueChanged.AddListener((c) => {OnTappedToggle(toggle.name, c);});
		}
	}

	//トグル初期値
	RewardTabNum InitToggleNum()
	{
		return initTabNum;
	}

	//トグル初期値(boolで返す)
	bool InitToggle(RewardTabNum num){
		return (num == InitToggleNum());
	}

	//トグルが押されたら切り替える
	public void OnTappedToggle(string name, bool isOn)
	{
		// Skips the off event of the previous toggle and re-selection of the current tab;
		// currentNum changes only after loading.
		if(isOn && !rewardToggleDictonary[name].Equals(currentNum)){
			SoundManager.PlaySE(SeNum.UI_TAP);
			SetUpTab (rewardToggleDictonary[name]);
			currentNum = rewardToggleDictonary[name];
		}
	}

	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	//TableViewのScrollロック
	public override void ScrollLock()
	{
		if (tableView != null) {
			tableView.LockScroll (1.0f);
		}
	}

	//TableViewのScrollロック解除
	public override void ScrollUnlock()
	{
		if (tableView != null) {
			tableView.UnlockScroll();
		}
	}

	/// <summary>
	/// 表示タブの初期設定
	/// </summary>
	void SetUpTab(RewardTabNum tab)
	{
		if(tab == RewardTabNum.VICTORY){
			rewardExplain.text = "自ら挑んだギフトキーパーを倒すと\nLvに応じて報酬が獲得できます。";
		}
		else if(tab == RewardTabNum.CONTRIBUTION){
			rewardExplain.text = "獲得した貢献度の累計に応じて\n報酬が獲得できます。";
		}
		else if(tab == RewardTabNum.RANKING){
			rewardExplain.text = "累計の獲得貢献度に応じて\nランキング報酬が獲得できます。";
		}

		//TableViewのデータロード
		if (tableView != null) {
			//ViewをリセットしてからロードしないとTableViewの情報に不整合が発生して落ちるので
			tableView.ResetCellsAndPosition();

			tableView.LoadData (tab);
		}
	}
}
