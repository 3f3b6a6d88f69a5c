/*
 * Drives the multiplayer battle header. Other code sets MaxPlayer, NowPlayer and RemainingTurn,
 * and Update rewrites the player and turn texts whenever the formatted value differs from what is
 * shown. Start wires up the menu and log buttons. Each button plays a tap sound and returns if the
 * controller is not operatable; otherwise it puts the controller in State.SETTING while its modal
 * is open. Closing a modal through its handlers returns the controller to State.READY, while
 * confirming give-up calls GiveUp instead. Server calls go through Procedures, and the modal steps
 * after a request run in its completion callback.
 */
using System;
using Dorroto.PriveFenClient.Modal;
using Dorroto.PriveFenClient.Sdk.Net;
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary> マルチバトルヘッダー </summary>
	public class MultiHeader : PriveFenClientBaseBehaviour
	{
		/// <summary> ゲーム制御</summary>
		[SerializeField]
		private BasePuzzleController ctrl;
		/// <summary> プレイヤー数表示テキスト</summary>
		[SerializeField]
		private Text playerText;
		/// <summary> 参加可能残りターンテキスト</summary>
		[SerializeField]
		private Text turnText;
		/// <summary> メニューボタン</summary>
		[SerializeField]
		private Button menuButton;
		/// <summary> ログボタン</summary>
		[SerializeField]
		private Button logButton;

		/// <summary> 最大プレイヤー数</summary>
		public int MaxPlayer
		{
			get;
			set;
		}
		/// <summary> 現在のプレイヤー数</summary>
		public int NowPlayer
		{
			get;
			set;
		}
		/// <summary> 残りターン数</summary>
		public int RemainingTurn
		{
			get;
			set;
		}

		private void Start()
		{
			// Formats whatever values were set before Start; Update picks up later changes.
			this.playerText.text = this.GetPlayerStringFromInt(this.NowPlayer);
			this.turnText.text = this.GetTurnStringFromInt(this.RemainingTurn);
			this.menuButton.onClick.AddListener(() => this.OnClickMenu());
			this.logButton.onClick.AddListener(() => this.OnClickLog());
		}

		private void Update()
		{
			//入力の最新化
			if (!this.playerText.text.Equals(this.GetPlayerStringFromInt(this.NowPlayer)))
			{
				playerText.text = this.GetPlayerStringFromInt(this.NowPlayer);
			}
			if (!this.turnText.text.Equals(this.GetTurnStringFromInt(this.RemainingTurn)))
			{
				turnText.text = this.GetTurnStringFromInt(this.RemainingTurn);
			}
		}

		/// <summary>
		/// プレイヤー人数を表示用に文字列化する。
		/// </summary>
		/// <param name="playerCount">プレイヤーカウント</param>
		/// <returns>表示用に文字列化したもの。</returns>
		private string GetPlayerStringFromInt(int playerCount)
		{
			// The denominator is MaxPlayer plus one. With MaxPlayer 3 and NowPlayer 2, this shows
			// "2/4".
			return playerCount + "/" + (this.MaxPlayer + 1);
		}

		/// <summary>
		/// ターン数を表示用に文字列化する。
		/// </summary>
		/// <param name="turn">ターン</param>
		/// <returns>表示用に文字列化したもの。</returns>
		private string GetTurnStringFromInt(int turn)
		{
			// Negative values are clamped, so -1 turns shows as "0ターン".
			if (turn < 0)
			{
				turn = 0;
			}
			return turn + "ターン";
		}

		/// <summary>ログボタン押下時の処理</summary>
		public void OnClickLog()
		{
			SoundManager.PlaySE(SeNum.UI_TAP);

			// Checked after the sound, so the tap sound plays even when the press is refused.
			if (!this.ctrl.IsOperatable())
			{
				return;
			}
			this.ctrl.ChangeState(State.SETTING);

			//ログ取得処理を呼び出す
			new Procedures(this, true).DorrotoGiftMultiplayBattleLogRequest(new Message.DoneRequest(m =>
			{
				//ログ表示
				ModalBattleLog battleLog = null;
				// The variable is declared first so the close delegate can refer to the instance
				// that Show returns; the null check covers a press before that assignment.
				battleLog = ModalBattleLog.Show(new ModalBaseOptions()
				{
					useAutoClose = false,
					negativeButtonDelegate = () =>
					{
						if (battleLog != null)
						{
							battleLog.CloseTransition(() =>
							{
								this.ctrl.ChangeState(State.READY);
							});
						}
					},
				});
			}));
		}

		/// <summary>メニューボタン押下時の処理</summary>
		public void OnClickMenu()
		{
			SoundManager.PlaySE(SeNum.UI_TAP);

			if (!this.ctrl.IsOperatable())
			{
				return;
			}

			this.ctrl.ChangeState(State.SETTING);

			// 救援依頼の可否
			bool isBossRescueSelfEnable = DataManager.Encounter.user_id == DataManager.user_id
					 && (DataManager.Encounter.rescue_all == null
					 || DataManager.Encounter.rescue_all == 0);

			// メニュー表示
			ModalBattleGameMenu battleGameMenu = null;
			battleGameMenu = ModalBattleGameMenu.Show(
					new ModalBattleGameMenuOptions()
					{
						useAutoClose = false,
						bossName = DataManager.MultiplayLookupResponse.result.pawn.data.name,
						bossLevel = DataManager.Encounter.data.enemy.level.Value,
						enableResque = isBossRescueSelfEnable,
						negativeButtonDelegate = () =>
						{
							// Cancelling the give-up confirmation does nothing, so the menu stays
							// open and the state stays SETTING.
							ModalCommon.ShowConfirmMultiGiveup(new ModalCommonOptions()
							{
								negativeButtonDelegate = () =>
								{
								},
								positiveButtonDelegate = () =>
								{
									if (battleGameMenu != null)
									{
										battleGameMenu.CloseTransition(() =>
										{
											// GiveUp runs after the menu's close transition ends;
											// the state is not set back to READY on this path.
											this.ctrl.GiveUp();
										});
									}
								},
							});
						},

						positiveButtonDelegate = () =>
						{
							// 救援依頼をする
							ModalCommon modal = null;
							modal = ModalCommon.ShowResqueRequest(new ModalCommonOptions()
							{
								useAutoClose = false,
								negativeButtonDelegate = () =>
								{
									if (modal != null)
									{
										// Cancelling closes only the rescue-request modal; the
										// battle menu stays open.
										modal.CloseTransition(() =>
										{
										});
									}
								},
								positiveButtonDelegate = () =>
								{
									// 救援依頼処理
									new Procedures(this, true).DorrotoGiftMultiplayHelpRequest(new Message.DoneRequest(m =>
									{
										// エラーダイアログが表示されていたら、以降何もしない。
										if (m.IsShowDialog)
										{
											// When the request already shows an error dialog, both
											// modals stay open and the state remains SETTING.
											return;
										}

										if (modal != null)
										{
											// The nesting closes the request modal, then the menu,
											// and then restores READY, with each step waiting for
											// the previous transition.
											modal.CloseTransition(() =>
											{
												if (battleGameMenu != null)
												{
													battleGameMenu.CloseTransition(() =>
													{
														this.ctrl.ChangeState(State.READY);
													});
												}
											});
										}
									}));
								},
							});
						},
						closeButtonDelegate = () =>
						{
							if (battleGameMenu != null)
							{
								battleGameMenu.CloseTransition(() =>
								{
									this.ctrl.ChangeState(State.READY);
								});
							}
						},
					});
		}
	}
}
