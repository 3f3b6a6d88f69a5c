using System;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// A player skill entry for piece colours and energy. Here it is only built through
	/// ConvertSkillForDebug.
	/// </summary>
	public class PlayerSkill
	{
		/// <summary>ID</summary>
		public int id;

		/// <summary>ターゲットとなる色</summary>
		public PieceColor[] targetColors { get; set; }

		/// <summary>変更後の色</summary>
		public PieceColor changeColor { get; set;}

		/// <summary>効果のタイプ</summary>
		public string type { get; set;}

		/// <summary>色消し成立レート</summary>
		public int pieceCountRate { get; set; }

		/// <summary>エネルギー補充量</summary>
		public int pieceCount { get; set; }

		// デバッグ用に追加　ここから
		/// <summary>
		/// スキルコンバート処理
		/// </summary>
		/// <returns>The skill for debug.</returns>
		/// <param name="type">Type.</param>
		/// <param name="targetColors">Target colors.</param>
		/// <param name="changeColor">Change color.</param>
		/// <param name="pieceCountRate">Piece count rate.</param>
		public static PlayerSkill ConvertSkillForDebug(
			string type,
			PieceColor[] targetColors,
			PieceColor changeColor,
			int pieceCountRate){
			// id and pieceCount keep their default of 0, and the targetColors array reference is
			// stored as given.
			return new PlayerSkill {
				type = type,
				targetColors = targetColors,
				changeColor = changeColor,
				pieceCountRate = pieceCountRate,
			};
		}
		// デバッグ用に追加　ここまで
	}
}
