/*
 * Edits the player's name and comment. Init fills the fields from DataManager. Saving writes the
 * fields into DataManager and runs EditProfileProcedures. If the server answers with an error, the
 * old values are restored and an error is shown. Otherwise the values are saved to PlayerPrefs,
 * the status is refreshed and the screen is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// プロフィール編集画面 (名前とコメント)
/// </summary>
public class EditProfile : CanvasBase {

	[SerializeField] private InputField nameInput;
	[SerializeField] private InputField commentInput;
	[SerializeField] private Button saveButton;

	protected override void Awake() {
		base.Awake();
		saveButton.onClick.AddListener(OnTappedSaveButton);
	}

	public override void Init() {
		nameInput.text = DataManager.user_name;
		commentInput.text = DataManager.comment;
	}

	public void OnTappedSaveButton() {
		// An empty name stops the save before any sound or request.
		if (string.IsNullOrEmpty(nameInput.text)) {
			ModalCommon.ShowInputEmptyUserName();
			return;
		}
		SoundManager.PlaySE(SeNum.UI_TAP);
		// The old values are kept so DataManager can be rolled back if the server rejects the new
		// ones.
		string savedName = DataManager.user_name;
		string savedComment = DataManager.comment;
		DataManager.user_name = nameInput.text;
		DataManager.comment = commentInput.text;
		new EditProfileProcedures(this).Start(delegate(List<Message> messageList, bool IsError) {
			if (IsError) {
				return;
			}
			// user.set がエラー (NGワード)：保存せず画面に残る
			if (messageList[0].ErrorResponse != null) {
				DataManager.user_name = savedName;
				DataManager.comment = savedComment;
				ModalCommon.ShowRegistError();
				return;
			}
			DataManager.SavePlayerPrefs();
			if (navigationScript != null) {
				navigationScript.UpdatePlayerStatus();
				navigationScript.PopCanvas();
			}
		});
	}
}
