namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// ゲームの進行状況。
	/// </summary>
	public enum State
	{
		/// <summary>
		/// SET_UP is 0, so a zero-initialised State reads as SET_UP.
		/// </summary>
		SET_UP,			// セットアップ
		STANDBY,		// 待機
		READY,			// 準備
		TUTORIAL,		// チュートリアル
		SKILL,			// アクティブスキル
		SETTING,		// 設定
		ACTION,			// 操作
		CALC,			// 消えピースの計算
		IDLE,			// 休憩
		PLAYER_ATTACK,	// 味方攻撃
		ENEMY_ATTACK,	// 敵攻撃
		GAMEOVER,		// リーダー死亡
		CLEAR			// クリア
	}
}
