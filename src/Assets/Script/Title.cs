/*
 * Runs the title scene's flows. Start clears old responses and loads saved data. A tap signs in an
 * existing user. For a new user, it goes through the terms of use, name input with an NG-word
 * check, sign-up and its follow-up, then sign-in. The sign-in follow-up loads the Navigation
 * scene. Transfer and data restoration are separate entries, and a successful transfer leads to
 * sign-in.
 */
using UnityEngine;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// タイトル画面: 起動, 新規登録, ログイン, 引き継ぎ, データ修復
/// </summary>
public class Title : PriveFenClientBaseBehaviour {

	void Start () {
		// 前回のセッションで受け取ったレスポンスを消す (メニューからのタイトル, 引き継ぎ, エラー)
		DataManager.InitResponseVariable();
		// 通常起動後に1回だけ
		DataManager.LoadPlayerPrefs();
		DataManager.InitApplicationSetting();
		SoundManager.PlayBGM(BgmNum.TITLE);
	}

	// タイトル画面タップ
	public void OnTappedButtonStart () {
		if (DataManager.IsNewUser()) {
			ShowTermOfUse();
		} else {
			SignIn();
		}
	}

	// 引き継ぎ
	public void OnTappedButtonTakeover () {
		ModalInputTakeoverCode modal = null;
		modal = ModalInputTakeoverCode.Show(new ModalBaseOptions {
			positiveButtonDelegate = () => {
				new Procedures(this).DorrotoGiftUserMigrationUseCodeByUnsignedUserRequest(delegate(Message m) {
					if (m.IsShowDialog) {
						return;
					}
					ModalCommon.ShowCompleteTakeover(new ModalCommonOptions { closeButtonDelegate = SignIn });
				}, modal.UserCode, modal.TakeoverCode);
			}
		});
	}

	// データ修復: ダウンロード済みのデータを消す
	public void OnTappedButtonDataRestoration () {
		ModalCommon.ShowDataRestoration(new ModalCommonOptions {
			positiveButtonDelegate = () => {
				// Deletes each file directly inside persistentDataPath; subfolders and their files
				// are left.
				foreach (var file in System.IO.Directory.GetFiles(Application.persistentDataPath)) {
					System.IO.File.Delete(file);
				}
			}
		});
	}

	void ShowTermOfUse () {
		// Declining shows a disagree dialog whose confirm opens the terms again.
		ModalTermOfUse.Show(new ModalTermOfUseOptions {
			positiveButtonDelegate = ShowInputUserName,
			negativeButtonDelegate = () => ModalDisagree.Show(new ModalBaseOptions { positiveButtonDelegate = ShowTermOfUse }),
		});
	}

	void ShowInputUserName () {
		ModalInputUserName modal = null;
		modal = ModalInputUserName.Show(new ModalBaseOptions {
			positiveButtonDelegate = () => {
				string name = modal.UserName;
				// Each rejection path reopens the name input through closeButtonDelegate, so the
				// player is asked again until a name passes.
				if (string.IsNullOrEmpty(name)) {
					ModalCommon.ShowInputEmptyUserName(new ModalCommonOptions { closeButtonDelegate = ShowInputUserName });
					return;
				}
				new Procedures(this).DorrotoGiftUserSwearWordCheckRequest(delegate(Message m) {
					if (m.IsShowDialog) {
						return;
					}
					if (m.ErrorResponse != null) {
						// NGワード
						ModalCommon.ShowRegistError(new ModalCommonOptions { closeButtonDelegate = ShowInputUserName });
						return;
					}
					// The name that passed the server's check is the one used for sign-up.
					SignUp(name);
				}, name);
			}
		});
	}

	void SignUp (string name) {
		DataManager.user_name = name;
		DataManager.InitAppSetting();
		new Procedures(this).DorrotoGiftUserSignUpRequest(delegate(Message m) {
			if (m.IsShowDialog) {
				return;
			}
			new SignUpAfterProcedures(this).Start(delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				// IsWelcome is set only after the sign-up follow-up succeeds, before the shared
				// SignIn path runs.
				DataManager.IsWelcome = true;
				SignIn();
			});
		});
	}

	void SignIn () {
		new Procedures(this).DorrotoGiftUserSignInRequest(delegate(Message m) {
			if (m.IsShowDialog) {
				return;
			}
			new SignInAfterProcedures(this).Start(delegate(List<Message> messageList, bool IsError) {
				if (IsError) {
					return;
				}
				// BattleType is set to HOME before Navigation is loaded.
				DataManager.BattleType = Constants.BattleNum.HOME;
				ComUtil.SceneLoad("Navigation");
			});
		});
	}
}
