/*
 * Handles account transfer from the menu. One button requests a transfer code and shows it with
 * the user code. The other opens an input modal and, on confirm, sends the entered user code and
 * transfer code; the Title scene reloads when the completion dialog closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// 引き継ぎ画面 (引き継ぎコードの発行と、別アカウントの引き継ぎ)
/// </summary>
public class Takeover : CanvasBase {

	[SerializeField] private Button issueButton;
	[SerializeField] private Button inputButton;

	protected override void Awake() {
		base.Awake();
		issueButton.onClick.AddListener(OnTappedIssueButton);
		inputButton.onClick.AddListener(OnTappedInputButton);
	}

	/// <summary>
	/// 引き継ぎコードを発行して表示する
	/// </summary>
	public void OnTappedIssueButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);
		new Procedures(this, true).DorrotoGiftUserMigrationGetCodeRequest(delegate(Message m) {
			if (m.IsShowDialog) {
				return;
			}
			ModalTakeoverCode.Show(new ModalTakeoverCodeOptions() {
				migrationCode = DataManager.UserMigrationGetCodeResponse.result.code,
				userCode = DataManager.user_code
			});
		});
	}

	/// <summary>
	/// 引き継ぎコードを入力して別のアカウントを引き継ぐ
	/// </summary>
	public void OnTappedInputButton() {
		SoundManager.PlaySE(SeNum.UI_TAP);
		// modal is declared before Show so the confirm lambda can read the entered codes from it;
		// the lambda runs later, after the assignment.
		ModalInputTakeoverCode modal = null;
		modal = ModalInputTakeoverCode.Show(new ModalBaseOptions() {
			positiveButtonDelegate = () => {
				new Procedures(this, true).DorrotoGiftUserMigrationUseCodeRequest(delegate(Message m) {
					if (m.IsShowDialog) {
						return;
					}
					ModalCommon.ShowCompleteTakeover(new ModalCommonOptions() {
						closeButtonDelegate = () => {
							ComUtil.SceneLoad("Title");
						}
					});
				}, modal.UserCode, modal.TakeoverCode);
			}
		});
	}
}
