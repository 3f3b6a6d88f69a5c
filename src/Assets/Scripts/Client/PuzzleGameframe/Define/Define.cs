namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// PIECE_FIRE through PIECE_FREEZE repeat PieceColor's values 0 to 9, so changing one side
	/// means changing the other. The board is 7 lines by 6 columns, which gives 42 pieces.
	/// </summary>
	public static class Define
	{
		/// <summary>
		/// ピース:属性:火
		/// </summary>
		public const int PIECE_FIRE		= 0	;

		/// <summary>
		/// ピース:属性:水
		/// </summary>
		public const int PIECE_WATER	= 1	;

		/// <summary>
		/// ピース:属性:風
		/// </summary>
		public const int PIECE_WIND		= 2	;

		/// <summary>
		/// ピース:属性:光
		/// </summary>
		public const int PIECE_LIGHT	= 3	;

		/// <summary>
		/// ピース:属性:闇
		/// </summary>
		public const int PIECE_DARK		= 4	;

		/// <summary>
		/// ピース:回復
		/// </summary>
		public const int PIECE_LIFE		= 5	;

		/// <summary>
		/// ピース:奇跡
		/// </summary>
		public const int PIECE_MIRACLE	= 6	;

		/// <summary>
		/// ピース:麻痺
		/// </summary>
		public const int PIECE_JAMMING	= 7	;

		/// <summary>
		/// ピース:爆弾
		/// </summary>
		public const int PIECE_BOMB		= 8;

		/// <summary>
		/// ピース:封印
		/// </summary>
		public const int PIECE_FREEZE	= 9;

		/// <summary>
		/// デフォルトの時間
		/// </summary>
		public const float DEFAULT_TIME		= 5.0F;

		/// <summary>
		/// 縦ピース数
		/// </summary>
		public const int PIECE_LINE_NUM = 7;

		/// <summary>
		/// 横ピース数
		/// </summary>
		public const int PIECE_COL_NUM = 6;

		/// <summary>
		/// エフェクトのパス
		/// </summary>
		public const string EFFECT_PATH = "Prefabs/Puzzle/Effect/";
	}
}
