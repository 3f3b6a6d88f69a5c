/*
 * Shows up to two timed log lines. SetLog fills the top slot first and then the bottom one; when
 * both are full, it moves the bottom line up and puts the newest line at the bottom. Each slot
 * counts down from VisibleTime by the frame time in Update and is cleared when the count reaches
 * zero. An empty top slot pulls the bottom line up together with its remaining time. The
 * GameObject hides itself once both lines are empty, and SetLog shows it again. The Set...Log
 * helpers only format a message and pass it to SetLog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>ログウィンドウ</summary>
	public class LogWindow : MonoBehaviour
	{
		/// <summary>デフォルトの名前</summary>
		private const string defaultName = "ギフトキーパー";
		/// <summary>エンカウント時のログ</summary>
		private const string logEncount = "{0}が発見！";
		/// <summary>参戦時のログ</summary>
		private const string logJoin = "{0}が参戦！";
		/// <summary>ダメージ時のログ</summary>
		private const string logDamage = "{0}の攻撃！<color=#ffcc00>{1}</color>のダメージ！";
		/// <summary>状態異常時のログ</summary>
		private const string logStatus = "{0}は<color=#ffcc00>{1}</color>!";
		/// <summary>討伐時のログ</summary>
		private const string logSubjugation = "{0}が討伐！";
		/// <summary>逃亡時のログ</summary>
		private const string logEscape = "{0}が逃亡！";
		/// <summary>表示時間</summary>
		private const float VisibleTime = 2f;

		/// <summary>ログ1</summary>
		[SerializeField]
		private Text log1;
		/// <summary>ログ2</summary>
		[SerializeField]
		private Text log2;

		/// <summary>時間1</summary>
		private float time1;
		/// <summary>時間2</summary>
		private float time2;

		// Use this for initialization
		private void Start()
		{
			this.log1.text = string.Empty;
			this.log2.text = string.Empty;
			// Starts hidden and stays that way until the first SetLog call turns it on.
			this.gameObject.SetActive(false);
		}

		// Update is called once per frame
		private void Update()
		{
			if (this.enabled)
			{
				//ログが全て空なら表示をOFFに
				if (string.IsNullOrEmpty(this.log1.text) && string.IsNullOrEmpty(this.log2.text))
				{
					// After this, Unity stops calling Update on the inactive object, so the
					// countdowns pause until SetLog turns it on again.
					this.gameObject.SetActive(false);
				}
			}
			else if (!string.IsNullOrEmpty(this.log1.text) || !string.IsNullOrEmpty(this.log2.text))
			{
				this.gameObject.SetActive(true);
			}

			//ログが1,2と存在して、1にログがない場合、1にログを移動
			if (string.IsNullOrEmpty(this.log1.text) && !string.IsNullOrEmpty(this.log2.text))
			{
				// Moves the bottom line up together with its remaining time, so its countdown
				// continues instead of restarting.
				this.log1.text = this.log2.text;
				this.time1 = this.time2;
				this.log2.text = string.Empty;
			}

			//ログ内容消去制御(下詰め表示)
			if (this.time1 > 0f)
			{
				// For example, after SetLog sets time1 to 2, at 60 frames per second the top line
				// is cleared about 120 frames later.
				this.time1 -= Time.deltaTime;
			}
			else
			{
				// Runs on every frame while the time is at or below zero, so an empty slot is
				// simply set to empty again.
				this.log1.text = string.Empty;
			}

			if (this.time2 > 0f)
			{
				this.time2 -= Time.deltaTime;
			}
			else
			{
				this.log2.text = string.Empty;
			}
		}

		/// <summary>エンカウント時のログを挿入</summary>
		/// <param name="playerName">プレイヤーの名前</param>
		public void SetEncountLog(string playerName)
		{
			var log = string.Format(logEncount, playerName);
			this.SetLog(log);
		}

		/// <summary>参戦時のログを挿入</summary>
		/// <param name="playerName">プレイヤーの名前</param>
		public void SetJoinLog(string playerName)
		{
			var log = string.Format(logJoin, playerName);
			this.SetLog(log);
		}

		/// <summary>ダメージ時のログを挿入</summary>
		/// <param name="playerName">プレイヤーの名前</param>
		/// <param name="damage">ダメージ値</param>
		public void SetDamageLog(string playerName, int damage)
		{
			// The color markup in logDamage shows as color only when the Text renders rich text.
			var log = string.Format(logDamage, playerName, damage);
			this.SetLog(log);
		}

		/// <summary>状態異常時のログを挿入</summary>
		/// <param name="status">ステイタス</param>
		/// <param name="enemyName">敵の名前</param>
		public void SetStateLog(string status, string enemyName = null)
		{
			// Only null falls back to defaultName; an empty string is formatted as given.
			if (enemyName == null)
			{
				enemyName = defaultName;
			}

			var log = string.Format(logStatus, enemyName, status);
			this.SetLog(log);
		}

		/// <summary>討伐時のログを挿入</summary>
		/// <param name="playerName">プレイヤーの名前</param>
		public void SetSubjugationLog(string playerName)
		{
			var log = string.Format(logSubjugation, playerName);
			this.SetLog(log);
		}

		/// <summary>逃亡時のログを挿入</summary>
		/// <param name="enemyName">敵の名前</param>
		public void SetEscapeLog(string enemyName = null)
		{
			if (enemyName == null)
			{
				enemyName = defaultName;
			}

			var log = string.Format(logEscape, enemyName);
			this.SetLog(log);
		}

		/// <summary>ログを挿入</summary>
		public void SetLog(string log)
		{
			//一度非表示になったら表示ON
			if (!gameObject.activeSelf)
			{
				// Needed so Update runs again and the new line's countdown advances.
				this.gameObject.SetActive(true);
			}

			//上段、下段共に未表示であれば表示
			//上段に表示のあれば、下段に表示(同時表示は２行まで)
			if (string.IsNullOrEmpty(this.log1.text))
			{
				this.log1.text = log;
				this.time1 = VisibleTime;
			}
			else if (string.IsNullOrEmpty(this.log2.text))
			{
				this.log2.text = log;
				this.time2 = VisibleTime;
			}
			else
			{
				//上段には下段の変数を挿入
				this.log1.text = this.log2.text;
				this.time1 = this.time2;
				//下段には最新ログ
				this.log2.text = log;
				this.time2 = VisibleTime;
			}
		}
	}
}
