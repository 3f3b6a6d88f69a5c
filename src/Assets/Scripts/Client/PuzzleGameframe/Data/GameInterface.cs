using System.Collections.Generic;

using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public interface GameInterface
	{

		/// <summary>
		/// リスタート実行
		/// </summary>
		bool IsRestert();

		/// <summary>
		/// リスタート状態を更新。
		/// </summary>
		void SetRestert(bool isRestert);

		/// <summary>
		/// 追加時間を取得。
		/// </summary>
		/// <returns>追加時間</returns>
		float GetAddTime();

		/// <summary>
		/// 味方のステータスを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>ステータス</returns>
		PawnStatusData GetPawnData(AllySlot slot);

		/// <summary>
		/// リーダーのステータスを取得。
		/// </summary>
		/// <returns>ステータス</returns>
		PawnStatusData GetLeaderData();

		/// <summary>
		/// ヘルパーのステータスを取得。
		/// </summary>
		/// <returns>ステータス</returns>
		PawnStatusData GetHelperData();

		/// <summary>
		/// 味方の最大HPを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>最大HP</returns>
		int GetAllyMaxHP(AllySlot slot);

		/// <summary>
		/// 味方の現在のHPを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>現在のHP</returns>
		int GetAllyNowHP(AllySlot slot);

		/// <summary>
		/// 味方の最大スキルカウントを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>最大スキルカウント</returns>
		int GetAllyMaxSkillCount(AllySlot slot);

		/// <summary>
		/// 味方の現在のスキルカウントを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>現在のスキルカウント</returns>
		int GetAllyNowSkillCount(AllySlot slot);

		/// <summary>
		/// 味方の属性を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>属性</returns>
		Attribute GetAllyAttr(AllySlot slot);

		/// <summary>
		/// 味方の画像を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>画像</returns>
		RawImage GetAllyImage(AllySlot slot);

		/// <summary>
		/// 味方のバフ状態一覧を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>バフ状態一覧</returns>
		List<BuffStatusData> GetAllyBuffList(AllySlot slot);

		/// <summary>
		/// 味方のデバフ状態一覧を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>デバフ状態一覧</returns>
		List<DeBuffStatusData> GetAllyDeBuffList(AllySlot slot);

		/// <summary>
		/// 味方の攻撃可能かどうかを取得
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>trueで攻撃可能</returns>
		bool IsAllyAttack(AllySlot slot);

		/// <summary>
		/// 味方が死亡しているかどうかを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>死亡フラグ</returns>
		bool IsAllyDead(AllySlot slot);

		/// <summary>
		/// 生存味方数を減らす
		/// </summary>
		void DecreaseAliveAllyCount();

		/// <summary>
		/// メインステータスを変更
		/// </summary>
		/// <param name="slot">スロット</param>
		void ChangeMainStatus(AllySlot slot);

		/// <summary>
		/// 敵のステータスを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>ステータス</returns>
		PawnStatusData GetPawnData(EnemySlot slot);

		/// <summary>
		/// 敵数を取得。
		/// </summary>
		/// <returns>敵数</returns>
		int GetEnemyCount();

		/// <summary>
		/// 敵のサイズを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>敵のサイズ</returns>
		int GetEnemySize(EnemySlot slot);

		/// <summary>
		/// 敵の最大HPを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>最大HP</returns>
		int GetEnemyMaxHP(EnemySlot slot);

		/// <summary>
		/// 敵の現在のHPを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>現在のHP</returns>
		int GetEnemyNowHP(EnemySlot slot);

		/// <summary>
		/// 敵の属性を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>属性</returns>
		Attribute GetEnemyAttr(EnemySlot slot);

		/// <summary>
		/// 敵の画像を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>画像</returns>
		RawImage GetEnemyImage(EnemySlot slot);

		/// <summary>
		/// 敵のバフ状態一覧を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>バフ状態一覧</returns>
		List<BuffStatusData> GetEnemyBuffList(EnemySlot slot);

		/// <summary>
		/// 敵のデバフ状態一覧を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>デバフ状態一覧</returns>
		List<DeBuffStatusData> GetEnemyDeBuffList(EnemySlot slot);

		/// <summary>
		/// 敵が死亡しているかどうかを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>死亡フラグ</returns>
		bool IsEnemyDead(EnemySlot slot);

		/// <summary>
		/// 生存敵数を減らす
		/// </summary>
		void DecreaseAliveEnemyCount();

		/// <summary>
		/// 戦闘状態を取得。
		/// </summary>
		/// <returns>ゲームの状態</returns>
		State GetState();

		/// <summary>
		/// ゲームの状態を変更。
		/// </summary>
		/// <param name="nextState">状態</param>
		void ChangeState(State nextState);

		/// <summary>
		/// アクティブスキルが実行中かどうか。
		/// </summary>
		/// <returns>実行中かどうか</returns>
		bool IsExecuted();

		/// <summary>
		/// 戦闘回数加算。
		/// </summary>
		void AddBattleCount();

		/// <summary>
		/// ゲーム操作中であるかどうか。
		/// </summary>
		/// <returns>操作フラグ</returns>
		bool IsOperatable();

		/// <summary>
		/// パネルが操作できる状態かどうか。
		/// </summary>
		/// <returns>操作フラグ</returns>
		bool IsPuzzleOperatable();

		/// <summary>
		/// 時間が減少しているかどうか。
		/// </summary>
		/// <returns>減少していればtrue</returns>
		bool IsAdvanceTime();

		/// <summary>
		/// 現在の戦闘回数を取得。
		/// </summary>
		/// <returns>戦闘回数</returns>
		int GetNowBattleCount();

		/// <summary>
		/// ターゲットの敵が死亡しているかどうか。
		/// </summary>
		/// <returns>死亡フラグ</returns>
		bool IsTargetEnemyDead();

		/// <summary>
		/// 攻撃する敵を設定。
		/// </summary>
		/// <param name="slot">スロット</param>
		void SetTargetSlot(EnemySlot slot);

		/// <summary>
		/// 参加人数を取得。
		/// </summary>
		/// <returns>参加人数</returns>
		int GetJoiningPersonCount();

		/// <summary>
		/// 残りターンを取得。
		/// </summary>
		/// <returns>残りターン</returns>
		int GetRemainingTurn();

		/// <summary>
		/// 指定した味方の係数を取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>係数</returns>
		float GetFacter(AllySlot slot);

		/// <summary>
		/// 属性の相性を取得。
		/// </summary>
		/// <param name="allySlot">自分のスロット</param>
		/// <param name="enemySlot">対象のスロット</param>
		/// <returns>属性相性</returns>
		AttrbuteAffinity GetAttrAffinity(AllySlot allySlot, EnemySlot enemySlot);

		/// <summary>
		/// 味方の消したピースで与えるダメージを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>ダメージ量</returns>
		int GetDamagePerAlly(AllySlot slot);

		/// <summary>
		/// 敵の消したピースで与えるダメージを取得。
		/// </summary>
		/// <param name="slot">スロット</param>
		/// <returns>ダメージ量</returns>
		int GetDamagePerEnemy(EnemySlot slot);

		/// <summary>
		/// スキルを発動。
		/// </summary>
		/// <param name="ctrl">盤面</param>
		/// <param name="character">スキル発動者</param>
		void ActSkill(BasePuzzleController ctrl, Character character);

		/// <summary>
		/// スキルの発動を終了。
		/// </summary>
		/// <param name="slot">スロット</param>
		void DoneSkill(AllySlot slot);
		
		/// <summary>
		/// ダメージ計算に使用する消えピースを更新。
		/// </summary>
		/// <param name="piece">バニッシュピース</param>
		/// <param name="count">消えピース数</param>
		void AddVanishPiece(Piece piece, int count);

		/// <summary>
		/// ダメージ計算に使用する消えピースを更新。
		/// </summary>
		/// <param name="piece">バニッシュピース</param>
		void AddVanishPiece(Piece piece);

		/// <summary>
		/// 消えピースを加工。
		/// </summary>
		void LiquidationVanishPiece();

		/// <summary>
		/// 合計消えピースを計算。
		/// </summary>
		void LiquidationTotalVanish();

		/// <summary>
		/// ダメージをリセット
		/// </summary>
		void ResetDamage();

		/// <summary>
		/// ゲーム起動時のユーザーの状態を取得。
		/// </summary>
		/// <param name="puzzleData">パズルのデータ</param>
		void UpdatePuzzleData(ProgressionPuzzleData puzzleData);

		/// <summary>
		/// ゲームを実行。
		/// </summary>
		/// <param name="ctrl">盤面</param>
		void LoadPuzzleData(BasePuzzleController ctrl);

		/// <summary>
		/// ゲームオーバーかどうか。
		/// </summary>
		/// <returns>ゲームオーバーフラグ</returns>
		bool IsGameOver();

		/// <summary>
		/// 敵を全滅させたかどうか。
		/// </summary>
		/// <returns>敵全滅フラグ</returns>
		bool IsEnemyAllDead();

		/// <summary>
		/// ボスのフロアかどうか。
		/// </summary>
		/// <returns>ボスのフロアフラグ</returns>
		bool IsBossFloor();

		/// <summary>
		/// ゲームクリアかどうか。
		/// </summary>
		/// <returns>ゲームクリアフラグ</returns>
		bool IsGameClear();
		/// <summary>
		/// ゲームを終了
		/// </summary>
		/// <param name="isGiveUp">戦闘中断フラグ</param>
		/// <param name="isLose">リーダー死亡フラグ</param>
		void GameEnd(bool isGiveUp, bool isLose);
	}
}
