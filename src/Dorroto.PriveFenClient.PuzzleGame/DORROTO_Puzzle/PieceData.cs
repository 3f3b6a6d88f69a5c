/*
 * Mirrors a board piece's position, color index, bomb damage and freeze flag in a serializable
 * form; ConvertTo copies out of a Piece and ConvertFrom writes saved values back onto a Piece the
 * caller supplies.
 */
namespace Dorroto.PriveFenClient.PuzzleGame {
	using System;

	[Serializable]
	public class PieceData {
		/// <summary>ボード上の位置</summary>
		private PlaceIndex place;

		/// <summary>colorIndex</summary>
		public int colorIndex;
		/// <summary>爆弾のダメージ</summary>
		public int bombDamage;
		/// <summary>フリーズ(凍結)状態</summary>
		public bool isFreeze;

		public PieceData() {
		}

		/// <summary>
		/// Piece -> JSON形式に直す
		/// </summary>
		public static PieceData ConvertTo(Piece piece) {
			var data = new PieceData() {
				place = new PlaceIndex(piece.place.x, piece.place.y),
				colorIndex = piece.colorIndex,
				bombDamage = piece.bombDamage,
				isFreeze = piece.isFreeze
			};
			return data;
		}

		/// <summary>
		/// JSON形式 -> ボードに行から直す
		/// </summary>
		public static Piece ConvertFrom(PieceData data, Piece pieceObj) {
			// No new Piece is made: the passed object is overwritten and returned, so the caller's
			// reference is the result.
			var from = pieceObj;
			// ボード上の位置
			from.place = new Piece.PlaceIndex(data.place.x, data.place.y);
			// colorIndex
			from.colorIndex = data.colorIndex;
			// 爆弾のダメージ
			from.bombDamage = data.bombDamage;
			// フリーズ(凍結)状態
			from.isFreeze = data.isFreeze;
			return from;
		}

		/// <summary>
		/// Kept separate from Piece.PlaceIndex, so positions are copied field by field in both
		/// directions.
		/// </summary>
		[System.Serializable]
		public struct PlaceIndex {
			/// <summary>位置</summary>
			public int x;
			/// <summary>位置</summary>
			public int y;

			public PlaceIndex(int x, int y) {
				this.x = x;
				this.y = y;
			}
		}
	}
}
