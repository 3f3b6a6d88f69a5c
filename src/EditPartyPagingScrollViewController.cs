/*
 * Builds the pages of the party edit scroll view from DataManager.PartyInfoList. It turns taps on
 * a page's character slots into a character selection before handing off to EditParty. Taps arrive
 * as positions in the current page's character list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditPartyPagingScrollViewController : PagingScrollViewController<EditPartyItemData>
{
		[SerializeField]
		private EditParty editParty;

		public void LoadData()
		{
				this.pageData.Clear();

				// パーティNoをチーム状態とすり合せ //
				int partyNum = 0;
				foreach (var partyInfo in DataManager.PartyInfoList)
				{
						var itemData = new EditPartyItemData();

						// Pages are numbered by their position in the list, starting at one, not
						// by PartyInfo.PartyNo.
						itemData.partyNum = partyNum + 1;
						itemData.totalCost = DataManager.UserLookupResponse.CostCapacityMax;
						itemData.charaList = partyInfo.CharaList;
						itemData.currentCost = partyInfo.TotalCosts;
						this.pageData.Add(itemData);

						partyNum++;
				}

				// 5番以下でパーティ編成の最後で、それが使われており、6番目がなかったら追加する
				int maxNum = DataManager.PartyInfoList.Count;
				// With fewer than five parties and the last one in use, an empty party is added
				// both to DataManager and to the pages, so three used parties gain a blank fourth.
				if (maxNum < 5 &&
						(! DataManager.PartyInfoList[maxNum - 1].IsEmptyParty()))
				{
						//初期化用のくだりを配置しておく
						DataManager.PartyInfoList.Add(new PartyInfo(maxNum + 1, null));

						var itemDataAdd = new EditPartyItemData();
						itemDataAdd.partyNum = maxNum + 1;
						itemDataAdd.totalCost = DataManager.UserLookupResponse.CostCapacityMax;
						itemDataAdd.charaList = new List<CharaInfo>();
						itemDataAdd.currentCost = 0;
						this.pageData.Add(itemDataAdd);
				}

				// Opens on the page of the current default party, converted to an index starting
				// at zero.
				this.SetUpContents(DataManager.DefaultPartyNo - 1);
		}

		#region MonoBehaviour functions

		protected override void Start()
		{
				base.Start();

				this.LoadData();
		}

		#endregion

		#region Public methods

		// キャラ画像が押された時の処理 //
		public void OnPressCell(int index)
		{
				// 選択キャラ情報更新 //
				if (pageData[CurrentPage].charaList.Count > index)
				{
						DataManager.PushSelectPawn(pageData[CurrentPage].charaList[index]);
				}
				else
				{
						int pawnRestriction = DataManager.GetPartyMemberCountWithRank(DataManager.UserLookupResponse.Rank);
						// A tap on an empty slot is ignored once the party already holds as many
						// characters as the rank allows; otherwise the selected pawn is cleared
						// before moving on.
						if (pageData[CurrentPage].charaList.Count >= pawnRestriction)
						{
								return;
						}

						DataManager.DeselectPawn();
				}

				// ユーザーが切り替えた時点で現在表示しているパーティ№を表示でも保持しておく //
				DataManager.DefaultPartyNo = this.CurrentPage + 1;

				if (this.editParty != null)
				{
						this.editParty.OnClickChara();
				}
		}

		// キャラ画像が長押しされた時の処理 //
		public void OnLongPressCell(int index)
		{
				// Long presses on empty slots do nothing.
				if (pageData[CurrentPage].charaList.Count > index)
				{
						DataManager.PushSelectPawn(pageData[CurrentPage].charaList[index]);

						if (this.editParty != null)
						{
								this.editParty.OnLongClickChara();
						}
				}
		}

		#endregion
}
