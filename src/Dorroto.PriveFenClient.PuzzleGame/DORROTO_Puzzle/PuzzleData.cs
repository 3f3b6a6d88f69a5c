namespace Dorroto.PriveFenClient.PuzzleGame {
	using System;
	using UnityEngine;

	/// <summary>
	/// パズル情報
	/// </summary>
	[Serializable]
	public class PuzzleData {
		/// <summary>背景のパス</summary>
		public string bgPath;
		/// <summary>残り時間の最大値</summary>
		public float maxTime;
		/// <summary>時間の増加値</summary>
		public float addTime;
		/// <summary>全バトル回数</summary>
		public int buttleCount;
		/// <summary>完了したバトル回数</summary>
		public int finishCount;
		/// <summary>現在のバトルターン</summary>
		public int nowBattleTurn;
		/// <summary>魔獣の初登場（ターン数で指定。最後にいなくなる魔獣も、ここで設定した時間の管理をする）</summary>
		public int[] firstAppear = new int[6];
		/// <summary>魔獣の再登場（魔獣がいなくなるとターン数をカウント開始する。）</summary>
		public int[] appear = new int[6];

		/// <summary>ピース情報</summary>
		public PieceData[,] pieceData = new PieceData[7, 6];
	}
}
