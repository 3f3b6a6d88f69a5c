/*
 * Drives the party edit screen. Arrow buttons page the party scroll view, character taps store the
 * shown party number and hand off to navigation, and leaving the screen first saves parties to the
 * server when needed. The current page index starts at zero while party numbers start at one, so
 * each entry point writes CurrentPage + 1 into DataManager.DefaultPartyNo before acting.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;

public class EditParty : CanvasBase
{
		#region Variables

		private Button leftArrowButton;
		private Button rightArrowButton;
		private EditPartyPagingScrollViewController scrollView;

		#endregion

		#region MonoBehaviour functions

		protected override void Awake()
		{
				base.Awake();

				scrollView = GameObjectHelper.FindDeep(this.transform, "ScrollView").GetComponent<EditPartyPagingScrollViewController>();

				if (this.backButton != null)
				{
						// Replaces the base back action, so leaving always goes through
						// UserTeamOrganize, which pops this canvas only after any save succeeds.
						this.backButton.onClick.RemoveAllListeners();
						this.backButton.onClick.AddListener(() =>
						{
								// 戻るボタンをタップした時の処理 //
								SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
								this.UserTeamOrganize(this.UserTeamOrganizeCallback);
						});
				}

				// 左ボタンが押された時の処理 //
				leftArrowButton = GameObjectHelper.FindDeep(this.transform, "ButtonLeftArrow").GetComponent<Button>();
				leftArrowButton.onClick.AddListener(() =>
				{
						if (scrollView != null)
						{
								SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
								scrollView.PageMove(1);
						}
				});

				// 右ボタンが押された時の処理 //
				rightArrowButton = GameObjectHelper.FindDeep(this.transform, "ButtonRightArrow").GetComponent<Button>();
				rightArrowButton.onClick.AddListener(() =>
				{
						if (scrollView != null)
						{
								SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
								scrollView.PageMove(-1);
						}
				});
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

		#region Public methods

		public void OnClickChara()
		{
				// Records the page being viewed, so page 0 becomes party 1 and the next screen
				// edits that party.
				DataManager.DefaultPartyNo = this.scrollView.CurrentPage + 1;

				if (this.navigationScript != null)
				{
						this.navigationScript.OnTappedButtonEditChara();
				}
		}

		public void OnLongClickChara()
		{
				DataManager.DefaultPartyNo = this.scrollView.CurrentPage + 1;

				if (this.navigationScript != null)
				{
						this.navigationScript.OnTappedButtonCharaDetail();
				}
		}

		public void UserTeamOrganize(Action<string> callback, string arg = null)
		{
				DataManager.DefaultPartyNo = this.scrollView.CurrentPage + 1;

				// 現在選択しているパーティ№が空パーティであれば、ユーザーの印付きパーティを取得する //
				if (DataManager.DefaultPartyInfo.IsEmptyParty())
				{
						// An empty party is not kept as the choice; the user's current default
						// team from the server is used instead.
						DataManager.DefaultPartyNo = DataManager.UserLookupResponse.DefaultTeamNo;
				}

				// A save is sent when any party has edits or the chosen party differs from the
				// server's default. Otherwise the callback runs at once with no request.
				bool isSaveParty = DataManager.PartyInfoList.Any(c => c.IsEditParty());
				// 現在選択しているパーティが初期化対象か、ユーザの印つきパーティに変更する 
				if (isSaveParty || DataManager.DefaultPartyNo != DataManager.UserLookupResponse.DefaultTeamNo)
				{
						List<UserTeamMultiple_Teams_DataJson> teamDatas = new List<UserTeamMultiple_Teams_DataJson>();
						foreach (PartyInfo partyInfo in DataManager.PartyInfoList)
						{
								// Only parties with members are sent, each as its number and its
								// pawn ID list.
								if (!partyInfo.IsEmptyParty())
								{
										UserTeamMultiple_Teams_DataJson teamData = new UserTeamMultiple_Teams_DataJson()
										{
												no = partyInfo.PartyNo,
												user_pawn_id = partyInfo.PawnIDList,
										};

										teamDatas.Add(teamData);
								}
						}

						UserTeamOrganizeProcedures proc = new UserTeamOrganizeProcedures(this);
						proc.Add(DataManager.DefaultPartyNo, teamDatas).Start((messageList, IsError) =>
						{
								//通信エラー
								if (IsError == true)
								{
										// On a communication error the callback is skipped, so the
										// back button leaves the screen open.
										return;
								}
								else
								{
										//現在表示しているパーティのマッピングについて
										if (callback != null)
										{
												callback(arg);
										}
								}
						});
				}
				else
				{
						if (callback != null)
						{
								callback(arg);
						}
				}
		}

		#endregion

		#region Private methods

		private void UserTeamOrganizeCallback(string arg)
		{
				if (this.navigationScript != null)
				{
						this.navigationScript.PopCanvas();
				}
		}

		/// <summary>
		/// Same test as isSaveParty in UserTeamOrganize: true when any party reports edits.
		/// </summary>
		private bool IsEditParty()
		{
				return DataManager.PartyInfoList.Any(c => c.IsEditParty());
		}

		#endregion
}
