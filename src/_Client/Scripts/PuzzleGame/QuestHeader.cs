/*
 * Shows the gold and item counts gathered during a quest and animates them toward new totals.
 * AddMoney and AddItem add to the stack totals at once and start a one-second iTween value tween,
 * whose update callbacks set the displayed counts. Update rewrites each Text when the formatted
 * displayed count differs from it. MoneyCount and ItemCount return the stack totals, so callers
 * see the final values before the animation finishes. The menu button opens a quest menu that
 * holds the controller in State.SETTING until it is closed or the player gives up.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Modal;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary> クエストバトルヘッダー </summary>
	public class QuestHeader : MonoBehaviour
	{
		/// <summary> ゲーム制御</summary>
		[SerializeField]
		private BasePuzzleController ctrl;
		/// <summary> 取得お金テキスト</summary>
		[SerializeField]
		private Text moneyText;
		/// <summary> 取得アイテムテキスト</summary>
		[SerializeField]
		private Text itemText;
		/// <summary> メニューボタン</summary>
		[SerializeField]
		private Button menuButton;

		/// <summary> 現在の取得お金(アニメーション用変数)</summary>
		private int stackMoneyCount;
		/// <summary> 現在の取得お金</summary>
		private int moneyCount;
		/// <summary> 現在の取得アイテム数(アニメーション用変数)</summary>
		private int stackItemCount;
		/// <summary> 現在の取得アイテム数</summary>
		private int itemCount;

		/// <summary>お金のカウント数公開用</summary>
		public int MoneyCount
		{
			get
			{
				// Returns the target total, not the value currently being displayed.
				return this.stackMoneyCount;
			}
		}

		/// <summary>アイテムのカウント数公開用</summary>
		public int ItemCount
		{
			get
			{
				return this.stackItemCount;
			}
		}

		private void Start()
		{
			// Only the displayed counts are reset here; the stack totals keep whatever AddMoney
			// and AddItem have already added.
			this.moneyCount = 0;
			this.itemCount = 0;
			this.moneyText.text = this.GetMoneyStringFromInt(this.moneyCount);
			this.itemText.text = this.GetItemStringFromInt(this.itemCount);
			this.menuButton.onClick.AddListener(() => this.OnClickMenu());
		}

		private void Update()
		{
			// Reformats and compares on every frame so the text follows the tweened counts.
			if (!this.moneyText.text.Equals(this.GetMoneyStringFromInt(this.moneyCount)))
			{
				moneyText.text = this.GetMoneyStringFromInt(this.moneyCount);
			}
			if (!this.itemText.text.Equals(this.GetItemStringFromInt(this.itemCount)))
			{
				itemText.text = this.GetItemStringFromInt(this.itemCount);
			}
		}

		/// <summary>
		/// お金取得時にテキストをアニメーションする。
		/// </summary>
		/// <param name="money">お金の増減</param>
		public void AddMoney(int money)
		{
			// The tween starts from the displayed value. For example, if the display is at 100 on
			// its way to 300, AddMoney(50) starts a tween from 100 to 350.
			var beforeMoney = this.moneyCount;
			this.stackMoneyCount = this.stackMoneyCount + money;

			// The tween is attached to moneyText's GameObject, but onupdatetarget sends the
			// callbacks to this component's GameObject.
			iTween.ValueTo(moneyText.gameObject, iTween.Hash(
				"from", beforeMoney,
				"to", this.stackMoneyCount,
				"time", 1f,
				"onupdate", "OnUpdateMoney",
				"onupdatetarget", gameObject
				));
		}

		/// <summary>
		/// お金アニメーション時に呼ばれる
		/// </summary>
		/// <param name="value">変化時の数値</param>
		public void OnUpdateMoney(int value)
		{
			this.moneyCount = value;
		}

		/// <summary>
		/// アイテム取得時にテキストをアニメーションする。
		/// </summary>
		/// <param name="item">アイテムの増減</param>
		public void AddItem(int item)
		{
			// Starts from the displayed item count, the same way as the money path.
			var beforeItem = this.itemCount;
			this.stackItemCount = this.stackItemCount + item;

			iTween.ValueTo(moneyText.gameObject, iTween.Hash(
				"from", beforeItem,
				"to", this.stackItemCount,
				"time", 1f,
				"onupdate", "OnUpdateItem",
				"onupdatetarget", gameObject
				));
		}

		/// <summary>
		/// アイテムアニメーション時に呼ばれる
		/// </summary>
		/// <param name="value">変化時の数値</param>
		public void OnUpdateItem(int value)
		{
			this.itemCount = value;
		}

		/// <summary>
		/// お金カウントを表示用に文字列化する。
		/// </summary>
		/// <param name="money">お金</param>
		/// <returns>表示用に文字列化したもの。</returns>
		public string GetMoneyStringFromInt(int money)
		{
			// For example, 12345 splits into 12 and 345 and shows "12,345". 1005 shows "1,005"
			// because of the 000 padding. Values below 1000 show plainly, and only one separator
			// is added, so 1234567 shows "1234,567".
			var thousands = money / 1000;
			var remainder = money % 1000;

			if (thousands == 0)
			{
				return string.Empty + money;
			}
			else
			{
				return string.Format("{0},{1:000}", thousands, remainder);
			}
		}

		/// <summary>
		/// アイテムカウントを表示用に文字列化する。
		/// </summary>
		/// <param name="item">アイテム</param>
		/// <returns>表示用に文字列化したもの。</returns>
		public string GetItemStringFromInt(int item)
		{
			var thousands = item / 1000;
			var remainder = item % 1000;

			if (thousands == 0)
			{
				return string.Empty + item;
			}
			else
			{
				return string.Format("{0},{1:000}", thousands, remainder);
			}
		}

		/// <summary>メニューボタン押下時の処理</summary>
		public void OnClickMenu()
		{
			//チュートリアル時、入力不可能
			if (DataManager.IsTutorial) { return; }

			SoundManager.PlaySE(SeNum.UI_TAP);

			if (!this.ctrl.IsOperatable())
			{
				return;
			}

			//IsInputを非可能へ
			this.ctrl.ChangeState(State.SETTING);

			ModalQuestGameMenu questGameMenu = null;
			// The menu shows the displayed counts (moneyCount, itemCount) rather than the stack
			// totals.
			questGameMenu = ModalQuestGameMenu.Show(DataManager.SelectQuestData.data.name, new ModalQuestGameMenuOptions()
			{
				useAutoClose = false,
				battleCount = this.ctrl.GameData.GetNowBattleCount(),
				battleMax = this.ctrl.GameData.TotalBattleCount,
				goldCount = this.moneyCount,
				itemCount = this.itemCount,
				negativeButtonDelegate = () =>
				{
					// The negative button sets READY at once, without waiting for the close
					// transition as the give-up path does.
					if (questGameMenu != null)
					{
						questGameMenu.CloseTransition(() =>
						{
						});
					}
					//IsInputを可能へ
					this.ctrl.ChangeState(State.READY);
				},

				positiveButtonDelegate = () =>
				{
					ModalCommon.ShowConfirmQuestGiveup(new ModalCommonOptions()
					{
						negativeButtonDelegate = () =>
						{
						},

						positiveButtonDelegate = () =>
						{
							if (questGameMenu != null)
							{
								questGameMenu.CloseTransition(() =>
								{
									// GiveUp runs only after the menu's close transition ends;
									// cancelling the confirmation leaves the menu open in SETTING.
									this.ctrl.GiveUp();
								});
							}
						},
					});
				},
			});
		}
	}
}
