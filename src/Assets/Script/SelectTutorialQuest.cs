/*
 * Shows the tutorial quest screen. Init clears the back button's listeners so the player can't
 * leave, and fills in the quest name. The quest button sets up the second tutorial stage before
 * moving to helper selection. ScrollUnlock opens a tutorial modal.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// チュートリアルのクエスト選択 (2つ目のチュートリアルバトル)
/// </summary>
public class SelectTutorialQuest : CanvasBase {

	[SerializeField] private Text questNameText;
	[SerializeField] private Button questButton;

	protected override void Awake() {
		base.Awake();
		questButton.onClick.AddListener(OnTappedQuestButton);
	}

	public override void Init() {
		//チュートリアルの場合は戻れないようにする
		if (backButton != null) {
			backButton.onClick.RemoveAllListeners();
		}
		questNameText.text = Constants.Tutorial.BATTLE_NAME;
	}

	public override void ScrollUnlock() {
		ModalTutorial.ShowBattle1_15();
	}

	public void OnTappedQuestButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);
		DataManager.TutorialStage2Setteing();
		navigationScript.OnTappedButtonSelectHelper();
	}
}
