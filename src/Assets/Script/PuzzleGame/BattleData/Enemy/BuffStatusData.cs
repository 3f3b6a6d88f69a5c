/*
 * Describes one active buff: which state and status it affects, how strong it is, and how many
 * turns remain. AllyStatusData counts turn down from maxTurn. isNew defaults to false here, so a
 * buff loses a turn on its first tick unless the caller passes true.
 */
using System;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	[Serializable]
	public class BuffStatusData
	{
		public BuffState buffState;
		public Status targetStatus;
		public float efficacySize;	// 効力の大きさ

		public int maxTurn;		// 最大ターン数
		public int turn;           // 残りターン数

		public bool isNew;				// 追加したて

		/// <summary>
		/// Leaves turn at 0, so such an entry is dropped on the next DeleteBuffAndDeBuff unless
		/// turn is set.
		/// </summary>
		public BuffStatusData()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="buffState">BSの状態</param>
		/// <param name="targetStatus">対象ステータス</param>
		/// <param name="efficacySize">効力サイズ</param>
		/// <param name="maxTurn">最大ターン数</param>
		/// <param name="isNew">追加したて</param>
		public BuffStatusData( BuffState buffState, Status targetStatus, float efficacySize, int maxTurn, bool isNew = false )
		{
			this.isNew = isNew;
			this.buffState = buffState;
			this.targetStatus = targetStatus;
			this.efficacySize = efficacySize;
			this.maxTurn = maxTurn;
			// Remaining turns start at the full duration.
			turn = maxTurn;
		}
	}
}
