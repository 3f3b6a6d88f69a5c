/*
 * Shows one party page in the edit scroll view: a leader slot plus four slots that display either
 * the main members or the sub members, with a button that toggles between them. Character list
 * positions map as leader 0, main 1 to 4 and sub 5 to 8. On screen, slot 0 is the leader and slots
 * 1 to 4 show whichever half is chosen. The chosen half is stored per page in DataManager, and
 * both the display code and the tap handlers read it to turn a screen slot back into a list
 * position. Sub slots beyond the rank's member limit are shown locked.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Data for one page: the party number starting at one, the cost cap and the cost in use, and the
/// party's characters in list order.
/// </summary>
public class EditPartyItemData
{
		public int partyNum;
		public int totalCost;
		public int currentCost;
		public List<CharaInfo> charaList;
}

public class EditPartyPagingScrollViewCell : PagingScrollViewCell<EditPartyItemData>
{
		#region Types

		/// <summary>
		/// Range ends are exclusive: main runs from 1 up to but not including 5, and sub from 5 up
		/// to 9. MAX_SLOT_ID is the number of on-screen slots.
		/// </summary>
		private enum PartyId
		{
				LEADER_ID = 0,
				START_MAIN_ID = 1,
				END_MAIN_ID = 5,
				START_SUB_ID = 5,
				END_SUB_ID = 9,
				MAX_ID = 9,
				MAX_SLOT_ID = 5,
		}

		#endregion

		#region Variables

		[SerializeField]
		private Text partyNumberText;

		[SerializeField]
		private Text partyCostText;

		[SerializeField]
		private Text leaderSkillText;

		[SerializeField]
		private Text separatorText;

		[SerializeField]
		private List<GameObject> charaStatusList;

		[SerializeField]
		private Button switchButton;

		[SerializeField]
		private EditPartyPagingScrollViewController scrollView;

		private EditPartyItemData savedItemData;

		#endregion

		#region Properties

		#endregion

		#region MonoBehaviour functions

		private void Awake()
		{
				switchButton.onClick.AddListener(() =>
				{
						// サブ切り替えボタンのテキストを取得 //
						Text switchText = GameObjectHelper.FindDeep(switchButton, "SwitchingText").GetComponent<Text>();
						SoundManager.PlaySE(SeNum.UI_TAP);

						// サブ切り替えの場合 //
						if (switchText.text.Equals("サブ切り替え"))
						{
								this.SetupTeamText(false);
								this.SetupTeamMembers(false);
						}
						// メイン切り替えの場合 //
						else
						{
								this.SetupTeamText(true);
								this.SetupTeamMembers(true);
						}
				});
		}

		#endregion

		#region Public methods

		// キャラ画像が押された時の処理 //
		public void OnPressCell(int index)
		{
				int id = 0;
				// In the sub view a screen slot maps four places further into the list, so slot 2
				// becomes list index 6. Slot 0 always stays the leader at index 0.
				int slot = DataManager.IsEditMainParty(this.DataIndex) ? 0 : (int)PartyId.START_SUB_ID - (int)PartyId.START_MAIN_ID;
				if (this.scrollView != null)
				{
						if (index > 0)
						{
								id = index + slot;
						}

						this.scrollView.OnPressCell(id);
				}
		}

		// キャラ画像が長押しされた時の処理 //
		public void OnLongPressCell(int index)
		{
				int id = 0;
				int slot = DataManager.IsEditMainParty(this.DataIndex) ? 0 : (int)PartyId.START_SUB_ID - (int)PartyId.START_MAIN_ID;
				if (this.scrollView != null)
				{
						if (index > 0)
						{
								id = index + slot;
						}

						this.scrollView.OnLongPressCell(id);
				}
		}

		public override void UpdateContent(EditPartyItemData itemData)
		{
				// Kept so the toggle button can redraw the page without new data.
				this.savedItemData = itemData;

				this.partyNumberText.text = TextUtil.TextYellow(string.Format("パーティ{0}", itemData.partyNum));
				this.partyCostText.text = string.Format("(コスト{0}/{1})", itemData.currentCost, itemData.totalCost);

				// True once the list holds five or more entries, that is the leader and all four
				// main members; only then can the sub view be opened.
				bool isSubCharaExist = itemData.charaList.Count > ((int)PartyId.END_MAIN_ID - 1);

				ComUtil.ButtonInteractableWithText(this.switchButton, isSubCharaExist, "SwitchingText");

				this.SetupTeamText(DataManager.IsEditMainParty(this.DataIndex));
				this.SetupTeamMembers(DataManager.IsEditMainParty(this.DataIndex));
		}

		#endregion

		#region Private methods

		// mainパーティかsubパーティかによって表示の変更 //
		private void SetupTeamText(bool isMainParty)
		{
				// サブ切り替えボタンのテキストを取得 //
				Text switchText = GameObjectHelper.FindDeep(switchButton, "SwitchingText").GetComponent<Text>();

				// mainパーティの場合 //
				if (isMainParty)
				{
						switchText.text = "サブ切り替え";
						separatorText.text = TextUtil.TextBlack("メインパーティ");
				}
				// subパーティの場合 //
				else
				{
						switchText.text = "メイン切り替え";
						separatorText.text = TextUtil.TextBlack("サブパーティ");
				}
		}

		private void SetupTeamMembers(bool isMainParty)
		{
				// いったんチームメンバーを反映 //
				for (int i = 0; i < (int)PartyId.MAX_SLOT_ID; i++)
				{
						GameObjectHelper.FindDeep(charaStatusList[i], "CharaIcon", true).SetActive(true);
						GameObjectHelper.FindDeep(charaStatusList[i], "CharaStatus", true).SetActive(true);
				}

				// リーダーキャラを反映 //
				this.SetupTeamLeader();

				// mainパーティの場合、mainパーティメンバーを反映 //
				if (isMainParty)
				{
						// Stores the choice for this page so that taps and later redraws use the
						// same half.
						DataManager.SetEditMainParty(this.DataIndex, true);
						this.SetupMainTeam();
				}
				// subパーティの場合、subパーティメンバーを反映 //
				else
				{
						DataManager.SetEditMainParty(this.DataIndex, false);
						this.SetupSubTeam();
				}
		}

		// リーダーキャラを反映する処理 //
		// intの初期値はキャラ未所持の状態 //
		private void SetupTeamLeader()
		{
				// 該当パーティ№のパーティにキャラが所持されている場合 //
				if (this.savedItemData.charaList.Count > (int)PartyId.LEADER_ID)
				{
						// リーダーキャラ //
						CharaInfo leaderInfo = this.savedItemData.charaList[(int)PartyId.LEADER_ID];

						this.SetupChara((int)PartyId.LEADER_ID, leaderInfo);
						// The ternary yields the description either way, null included.
						this.leaderSkillText.text = leaderInfo.LeaderSkillDescription == null ? null : leaderInfo.LeaderSkillDescription;
				}
				// キャラが所持されていない場合 //
				else
				{
						this.SetupChara((int)PartyId.LEADER_ID, this.DummyPawn());
						this.leaderSkillText.text = null;
				}
		}

		// mainパーティメンバーを反映する処理 //
		private void SetupMainTeam()
		{
				// Next screen slot to fill; it starts at 1 because slot 0 is the leader.
				int pawnIDSetIndex = 1;

				for (int i = (int)PartyId.START_MAIN_ID; i < (int)PartyId.END_MAIN_ID; i++)
				{
						// リーダーは対象外
						// 表示可能なキャラ数以下になったら反映終了
						if (this.savedItemData.charaList.Count <= i)
						{
								break;
						}

						this.SetupChara(pawnIDSetIndex, this.savedItemData.charaList[i]);
						pawnIDSetIndex++;
				}

				for (int i = pawnIDSetIndex; i < (int)PartyId.MAX_SLOT_ID; i++)
				{
						CharaInfo dupmyPawn = this.DummyPawn();
						this.SetupChara(i, dupmyPawn);
				}
		}

		// subパーティメンバーを反映する処理 //
		private void SetupSubTeam()
		{
				int pawnIDSetIndex = 1;

				for (int i = (int)PartyId.START_SUB_ID; i < (int)PartyId.END_SUB_ID; i++)
				{
						// 表示可能なキャラ数以下になったら反映終了
						if (this.savedItemData.charaList.Count <= i)
						{
								break;
						}

						this.SetupChara(pawnIDSetIndex, this.savedItemData.charaList[i]);
						pawnIDSetIndex++;
				}

				// Number of screen slots, counting from slot 1, that the rank allows for subs: the
				// rank's member count minus the four main positions. For a limit of 7 this is 3,
				// so slots 1 and 2 are usable and slots 3 and 4 are locked.
				int pawnRestriction = (DataManager.GetPartyMemberCountWithRank(DataManager.UserLookupResponse.Rank) - ((int)PartyId.START_SUB_ID - (int)PartyId.START_MAIN_ID));
				int slotIndex = pawnIDSetIndex;
				// Usable but empty sub slots get a placeholder and stay visible.
				for (; slotIndex < pawnRestriction; slotIndex++)
				{
						CharaInfo dupmyPawn = this.DummyPawn();
						this.SetupChara(slotIndex, dupmyPawn);
				}

				// ランクアップにより使用出来ない枠は、ロック状態+ダミーキャラを反映する //
				for (int i = slotIndex; i < (int)PartyId.MAX_SLOT_ID; i++)
				{
						CharaInfo dupmyPawn = this.DummyPawn();
						this.SetupChara(i, dupmyPawn);

						// Hiding the icon and status marks the slot as locked.
						GameObjectHelper.FindDeep(charaStatusList[i], "CharaIcon", false).SetActive(false);
						GameObjectHelper.FindDeep(charaStatusList[i], "CharaStatus", false).SetActive(false);
				}
		}

		private void SetupChara(int index, CharaInfo info)
		{
				CharaIcon charaIcon = GameObjectHelper.FindDeep(charaStatusList[index], "CharaIcon", false).GetComponent<CharaIcon>();
				charaIcon.SetInfo(info, new CharaIconInfo() { useRarity = false });

				// Placeholders have no stats, so their text fields are blanked.
				if (!info.IsDummyPawn)
				{
						GameObjectHelper.FindDeep(charaStatusList[index], "TextVital", false).GetComponent<Text>().text = info.Vitality.ToString();
						GameObjectHelper.FindDeep(charaStatusList[index], "TextAttack", false).GetComponent<Text>().text = info.Attack.ToString();
						GameObjectHelper.FindDeep(charaStatusList[index], "TextRecovery", false).GetComponent<Text>().text = info.Recovery.ToString();
						GameObjectHelper.FindDeep(charaStatusList[index], "TextCost", false).GetComponent<Text>().text = info.Cost.ToString();
				}
				else
				{
						GameObjectHelper.FindDeep(charaStatusList[index], "TextVital", false).GetComponent<Text>().text = string.Empty;
						GameObjectHelper.FindDeep(charaStatusList[index], "TextAttack", false).GetComponent<Text>().text = string.Empty;
						GameObjectHelper.FindDeep(charaStatusList[index], "TextRecovery", false).GetComponent<Text>().text = string.Empty;
						GameObjectHelper.FindDeep(charaStatusList[index], "TextCost", false).GetComponent<Text>().text = string.Empty;
				}
		}

		/// <summary>
		/// Builds a placeholder character, flagged as a dummy, for an empty slot.
		/// </summary>
		private CharaInfo DummyPawn()
		{
				CharaInfo dupmyPawn = new CharaInfo();
				dupmyPawn.SetDummyId(Constants.DummyPawnNum.MATERIAL);
				return dupmyPawn;
		}

		#endregion
}
