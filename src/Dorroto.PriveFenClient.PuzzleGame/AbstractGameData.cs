/*
 * Holds the state of one puzzle battle session: the ally team, per-battle enemy groups, turn and
 * battle counters, combo and vanished-piece tallies, and a state flag. It also exposes the queries
 * and updates that the controller and skill code call into. A concrete subclass supplies
 * stage-specific rules through the abstract members. Before most members are used, the data must
 * be built either with StartGame or by restoring a save with LoadPuzzleData, because nearly every
 * method dereferences allyTeamData, enemyAllData or gameMaster. Vanished pieces are tallied by
 * AddVanishPiece, then turned by LiquidationVanishPiece into per-ally attack factors, skill counts
 * and heal amounts, which damage predictions read and ResetDamage clears. Progress is saved to and
 * restored from the ProgressionPuzzleData resource, and GameEnd or GameOver delete it.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// Base for concrete game modes: subclasses implement the abstract checks and the attack,
	/// receive and end procedures, while the members shown here are the bookkeeping they share.
	/// </summary>
	public abstract class AbstractGameData:GameInterface
	{
		// データインスタンス
		protected ProgressionPuzzleData puzzleData;
		/// <summary>
		/// Created from this instance and the two data objects, so it must be rebuilt whenever
		/// allyTeamData or enemyAllData is replaced, as StartGame and LoadPuzzleData both do.
		/// </summary>
		protected GameMaster gameMaster;
		protected AllyTeamData allyTeamData;
		protected EnemyAllData enemyAllData;
		/// <summary>
		/// Six entries allocated up front; this class only exposes them through Apears.
		/// </summary>
		protected int[] apears = new int[ 6 ];
		/// <summary>
		/// Zero-based index into enemyAllData's group list; every per-enemy lookup goes through it,
		/// and GetNowBattleCount reports it plus one.
		/// </summary>
		protected int nowBattleCount;
		/// <summary>
		/// Read through GetState and changed through ChangeState, which also decides whether
		/// isExecuted is cleared.
		/// </summary>
		public State nowState = State.STANDBY;  //ゲームの状況
		/// <summary>
		/// Enemy object chosen with SetTarget; while it is null, damage predictions fall back to
		/// the group's targetEnemySlot.
		/// </summary>
		private Enemy targetEnemy;
		/// <summary>
		/// Accumulated by AddDefenceDamage.
		/// </summary>
		protected int defenceDamage = 0;
		/// <summary>
		/// Running total from AddSkillDamage; GameEnd appends it to turnDamageList as one entry
		/// when positive, and ResetSkillDamage zeroes it.
		/// </summary>
		protected int skillDamage = 0;
		/// <summary>
		/// Summed by GetTotalDamage.
		/// </summary>
		protected List<int> turnDamageList = new List<int> ();
		/// <summary>
		/// Appended to by AddReceivedDamage from the multiplayer attack response.
		/// </summary>
		protected List<int> receiveDamageList = new List<int> ();
		protected bool isGiveUp;
		protected bool isLose;
		/// <summary>
		/// Per-color vanish tallies for colorIndex 0 to 4; index i is later treated as (Attribute)i
		/// and all entries are cleared by LiquidationVanishPiece.
		/// </summary>
		private int[] pieceCounter = new int[5];
		/// <summary>
		/// Counts every vanished piece with colorIndex below 7, including indexes 5 and 6; three or
		/// more at liquidation raise the combo.
		/// </summary>
		private int totalPieceCounter;
		/// <summary>
		/// Counts colorIndex 5 pieces, which feed healing instead of an attack factor.
		/// </summary>
		private int healCounter;
		/// <summary>
		/// Rises by one for each liquidation with at least three pieces and drops to 0 otherwise;
		/// ConsumeAllyturn and GotoNextBattle also zero it.
		/// </summary>
		private int comboCounter;
		protected int logIndex;
		/// <summary>
		/// Number of attack log entries already applied by DecreaceEnemyHPFromLog, so each call
		/// only processes entries beyond it.
		/// </summary>
		protected int attackIndex;
		public abstract void InitData();
		public abstract string GetBackgroundName();
		public abstract BgmNum GetNormalBGMNum();
		public abstract BgmNum GetBossBGMNum();
		public abstract bool IsGameOver();
		public abstract bool IsEnemyAllDead ();
		public abstract bool IsBossFloor ();
		public abstract bool IsGameClear ();
		public abstract void DoGameAttackProcedures (PriveFenClientBaseBehaviour baseBehaviour,DoneRequest pushCanvas);
		public abstract void DoGameReceiveProcedures (PriveFenClientBaseBehaviour baseBehaviour,DoneRequest pushCanvas);
		public abstract void DoGameEndProcedures (PriveFenClientBaseBehaviour baseBehaviour,DoneRequest pushCanvas);

		protected AbstractGameData ()
		{
			
		}


		/// <summary>
		/// Builds fresh ally and enemy data and starts both up before creating GameMaster, because
		/// GameMaster receives these exact instances; the turn count restarts at 1.
		/// </summary>
		protected void StartGame ()
		{			
			allyTeamData = new AllyTeamData ();
			enemyAllData = new EnemyAllData ();
			allyTeamData.StartUpAlly ();
			enemyAllData.StartUpEnemyGroup ();
			gameMaster = new GameMaster (this, allyTeamData, enemyAllData);
			CurrentTurn = 1;
		}

		public ProgressionPuzzleData PuzzleData {
			get {
				return puzzleData;
			}
		}

		public int TotalBattleCount {
			get {
				// One enemy group per battle, so nowBattleCount stays valid only while it is below
				// this count.
				return enemyAllData.GetGroupCount ();
			}
		}

		public int NowBattleCount {
			get {
				return nowBattleCount;
			}
		}

		public int MaxTurn { get; set; }

		/// <summary>
		/// One-based turn within the current battle: StartGame and GotoNextBattle set it to 1, and
		/// ConsumeTurn increments it.
		/// </summary>
		public int CurrentTurn { get; set; }

		public GameMaster GameMaster {
			get {
				return gameMaster;
			}
		}

		public float BaseTime { get; set; }

		public int MaxRescue { get; set; }

		public int[] Apears {
			get {
				return apears;
			}
		}

		/// <summary>
		/// Consumed by IsExecuted and cleared by ChangeState, except when leaving SETTING.
		/// </summary>
		public bool isExecuted { get; set;}

		public Enemy TargetEnemy {
			get {
				return targetEnemy;
			}
		}

		/// <summary>
		/// When this is null or dead, enemy skills pick a random living ally, and enemy damage
		/// predictions use ally slot 0.
		/// </summary>
		public Character TargetChara { get; set;}

		public List<int> TurnDamageList {
			get {
				return turnDamageList;
			}
		}

		public int ComboCounter {
			get {
				return comboCounter;
			}
		}

		public int LogIndex { get; set; }

		public bool IsRestert ()
		{
			// With no progression data loaded yet, the game is not treated as a restart.
			if (puzzleData == null) {
				return false;
			}
			GFTLog.D ("restert:" + puzzleData.restart, true);
			return puzzleData.restart;
		}

		/// <summary>
		/// Discards any loaded progression data and replaces it with a new instance that carries
		/// only the restart flag.
		/// </summary>
		public void SetRestert (bool isRestert)
		{
			puzzleData = new ProgressionPuzzleData ();
			puzzleData.restart = isRestert;
		}

		/// <summary>
		/// Adds leader and helper time extensions plus any temporary bonus; a missing leader or
		/// helper, or one without a leader skill, adds nothing. Example: leader 1.5, helper 0.5 and
		/// temporary 2 give 4.0.
		/// </summary>
		public float GetAddTime ()
		{
			float time = 0;
			if (GetLeaderData () != null && GetLeaderData ().leaderSkill != null) {
				time += GetLeaderData ().leaderSkill.timeExtension;
			}
			if (GetHelperData () != null && GetHelperData ().leaderSkill != null) {
				time += GetHelperData ().leaderSkill.timeExtension;
			}
			time += allyTeamData.TemporaryTime;
			return time;
		}

		/// <summary>
		/// Overwrites rather than adds to any current bonus; for example (2.0, 3) gives +2.0 until
		/// three ConsumeTurn calls have passed.
		/// </summary>
		public void AddTemporaryTime (float time, int turn)
		{
			allyTeamData.TemporaryTime = time;
			allyTeamData.TemporaryTimeTurn = turn;
		}

		/// <summary>
		/// Called once per turn by ConsumeTurn: counts 3 to 2 to 1 to 0 and clears the bonus on
		/// reaching 0; with no active bonus it returns early, so the count never goes below 0.
		/// </summary>
		public void DeleteTemporaryTime ()
		{
			if (allyTeamData.TemporaryTimeTurn <= 0) {
				return;
			}
			allyTeamData.TemporaryTimeTurn--;
			if (allyTeamData.TemporaryTimeTurn == 0) {
				allyTeamData.TemporaryTime = 0f;
			}
		}

		/// <summary>
		/// Cancels any active bonus at once instead of letting it run out turn by turn.
		/// </summary>
		public void ResetTemporaryTime ()
		{
			if (allyTeamData.TemporaryTimeTurn <= 0) {
				return;
			}
			allyTeamData.TemporaryTimeTurn = 0;
			allyTeamData.TemporaryTime = 0f;
		}

		/// <summary>
		/// Each main member's skill count advances by the amount its spheres grant for EVERY_TURN.
		/// </summary>
		public void AddSkillCountEveryTurn ()
		{
			foreach (var data in allyTeamData.mainStatusDataList) {
				data.AddSkillCount (data.GetSphereReductionSkillCount(SkillReductionType.EVERY_TURN));
			}
		}

		#region ゲーム全般

		/// <summary>
		/// 渡されたスロットからアリーのステータスデータを取得する
		/// </summary>
		/// <param name="slot">Slot.</param>
		public PawnStatusData GetPawnData (AllySlot slot)
		{
			// The slot's integer value is used directly as the list index, so it must lie within
			// mainStatusDataList.
			return allyTeamData.mainStatusDataList [(int)slot];
		}

		//リーダーのステータスデータを返却する
		public PawnStatusData GetLeaderData ()
		{
			return allyTeamData.leaderStatusData;
		}

		//フレンドのステータスデータを返却する
		public PawnStatusData GetHelperData ()
		{
			return allyTeamData.friendStatusData;
		}

		//渡されたスロットからHPの最大値を取得する
		public int GetAllyMaxHP (AllySlot slot)
		{
			return GetPawnData (slot).maxHp;
		}


		//渡されたスロットから現在のHPを取得する
		public int GetAllyNowHP (AllySlot slot)
		{
			return GetPawnData (slot).hp;
		}

		//渡されたスロットから最大のスキルカウントを取得する
		public int GetAllyMaxSkillCount (AllySlot slot)
		{
			return GetPawnData (slot).skillMaxTurn;
		}

		//渡されたスロットから現在のスキルカウントを取得する
		public int GetAllyNowSkillCount (AllySlot slot)
		{
			return GetPawnData (slot).skillTurn;
		}

		//渡されたスロットから属性を取得する
		public Attribute GetAllyAttr (AllySlot slot)
		{
			return GetPawnData (slot).attr;
		}

		//渡されたスロットからキャラ画像を取得する
		public RawImage GetAllyImage (AllySlot slot)
		{
			return null;
		}

		//渡されたスロットからBUFF情報リストを取得する
		public List<BuffStatusData> GetAllyBuffList (AllySlot slot)
		{
			return GetPawnData (slot).buff;
		}

		//渡されたスロットからDEBUFF情報リストを取得する
		public List<DeBuffStatusData> GetAllyDeBuffList (AllySlot slot)
		{
			return GetPawnData (slot).debuff;
		}

		/// <summary>
		/// アリーの状態にバフを追加する
		/// </summary>
		/// <param name="slot">アリーのスロット</param>
		/// <param name="buff">追加するバフ情報</param>
		public void AddBuff (AllySlot slot, BuffStatusData buff)
		{
			GetPawnData (slot).AddBuff (buff);
		}

		/// <summary>
		/// アリーの状態にデバフを追加する
		/// </summary>
		/// <param name="slot">アリーのスロット</param>
		/// <param name="debuff">追加するデバフ情報</param>
		public void AddDeBuff (AllySlot slot, DeBuffStatusData debuff)
		{
			GetPawnData (slot).AddDeBuff (debuff);
		}

		/// <summary>
		/// アリーの状態からバフを解除する
		/// </summary>
		/// <param name="slot">アリーのスロット</param>
		/// <param name="buff">解除するバフ情報</param>
		public void ReleaseBuff (AllySlot slot, BuffStatusData buff)
		{
			GetPawnData (slot).ReleaseBuff (buff);
		}

		/// <summary>
		/// アリーの状態からデバフを解除する
		/// </summary>
		/// <param name="slot">アリーのスロット</param>
		/// <param name="debuff">解除するデバフ情報</param>
		public void ReleaseDeBuff (AllySlot slot, DeBuffStatusData debuff)
		{
			GetPawnData (slot).ReleaseDeBuff (debuff);
		}

		/// <summary>
		/// 渡されたスロットから行動状態を取得する
		/// </summary>
		public bool IsAllyAttack (AllySlot slot)
		{
			// An ally counts as attacking only when vanished pieces of its attribute have given it
			// a positive factor; ResetDamage clears that factor again.
			return GetFacter (slot) > 0f;
		}

		/// <summary>
		/// 渡されたスロットから戦闘不能かどうか取得する
		/// </summary>
		public bool IsAllyDead (AllySlot slot)
		{
			// Only an HP of exactly 0 counts as dead.
			return GetAllyNowHP (slot) == 0 ? true : false;
		}

		//アリーの生存カウントを減少させる
		public void DecreaseAliveAllyCount ()
		{
			allyTeamData.DecreaseAliveAllyCount ();
		}

		/// <summary>
		/// アリーの生存カウントを再設定する
		/// </summary>
		/// <param name="count">生存カウント</param>
		public void ResetAliveCount (int count)
		{
			allyTeamData.ReserAliveCount (count);
		}

		//控えが存在しているかどうかを返す
		public bool ExistSubMember ()
		{
			return allyTeamData.ExistSubMember ();
		}

		/// <summary>
		/// メインのステータスデータリストに渡されたメンバー(サブ)を差し替える
		/// </summary>
		/// <param name="slot">置換するスロット</param>
		public void ChangeMainStatus (AllySlot slot)
		{
			allyTeamData.ChangeMainStatusData (slot);
		}

		/// <summary>
		/// 生存フラッグをリセットする
		/// </summary>
		public void ContinueAlly ()
		{
			allyTeamData.ResetAlly ();
		}
		#endregion

		#region エネミーデータ取得関連
		//エネミーの数を取得する
		public int GetEnemyCount ()
		{
			// Like every enemy accessor in this region, this reads the group selected by
			// nowBattleCount.
			return enemyAllData.enemyGroupDataList [nowBattleCount].GetEnemyCount ();
		}

		/// <summary>
		/// //渡されたスロットからエネミーのステータスデータを取得する
		/// </summary>
		public PawnStatusData GetPawnData (EnemySlot slot)
		{
			return enemyAllData.enemyGroupDataList [nowBattleCount].GetEnemyData (slot);
		}

		//エネミーステータスデータの再読み込みをする
		public void ReloadEnemyList (List<PawnStatusData> enemyStatusList)
		{
			enemyAllData.enemyGroupDataList [nowBattleCount].ReloadEnemyList (enemyStatusList);
		}

		//渡されたスロットからサイズを取得する
		public int GetEnemySize (EnemySlot slot)
		{
			return GetPawnData (slot).size;
		}

		//渡されたスロットからのHPの最大値を取得する
		public int GetEnemyMaxHP (EnemySlot slot)
		{
			return GetPawnData (slot).maxHp;
		}

		//渡されたスロットからのHPの現在値を取得する
		public int GetEnemyNowHP (EnemySlot slot)
		{
			return GetPawnData (slot).hp;
		}

		//渡されたスロットからの属性の現在値を取得する
		public Attribute GetEnemyAttr (EnemySlot slot)
		{
			return GetPawnData (slot).attr;
		}

		//渡されたスロットから画像を取得する
		public RawImage GetEnemyImage (EnemySlot slot)
		{
			return null;
		}

		//渡されたスロットからBUFF情報リストを取得する
		public List<BuffStatusData> GetEnemyBuffList (EnemySlot slot)
		{
			return GetPawnData (slot).buff;
		}

		//渡されたスロットからDEBUFF情報リストを取得する
		public List<DeBuffStatusData> GetEnemyDeBuffList (EnemySlot slot)
		{
			return GetPawnData (slot).debuff;
		}

		/// <summary>
		/// エネミーの状態にバフを追加する
		/// </summary>
		/// <param name="slot">エネミーのスロット</param>
		/// <param name="buff">追加するバフ情報</param>
		public void AddBuff (EnemySlot slot, BuffStatusData buff)
		{
			GetPawnData (slot).AddBuff (buff);
		}

		/// <summary>
		/// エネミーの状態にデバフを追加する
		/// </summary>
		/// <param name="slot">エネミーのスロット</param>
		/// <param name="debuff">追加するデバフ情報</param>
		public void AddDeBuff (EnemySlot slot, DeBuffStatusData debuff)
		{
			GetPawnData (slot).AddDeBuff (debuff);
		}

		/// <summary>
		/// エネミーの状態からバフを解除する
		/// </summary>
		/// <param name="slot">エネミーのスロット</param>
		/// <param name="buff">解除するバフ情報</param>
		public void ReleaseBuff (EnemySlot slot, BuffStatusData buff)
		{
			GetPawnData (slot).ReleaseBuff (buff);
		}

		/// <summary>
		/// エネミーの状態からデバフを解除する
		/// </summary>
		/// <param name="slot">エネミーのスロット</param>
		/// <param name="debuff">解除するデバフ情報</param>
		public void ReleaseDeBuff (EnemySlot slot, DeBuffStatusData debuff)
		{
			GetPawnData (slot).ReleaseDeBuff (debuff);
		}

		/// <summary>
		/// 渡されたスロットから戦闘不能かどうか取得する
		/// </summary>
		public bool IsEnemyDead (EnemySlot slot)
		{
			return GetEnemyNowHP (slot) == 0 ? true : false;
		}

		//エネミーの生存カウントを減少させる
		public void DecreaseAliveEnemyCount ()
		{
			enemyAllData.GetEnemyGroupForBattleCount (nowBattleCount).DecreaseAliveEnemyCount ();
		}
		#endregion

		#region ゲーム内ステート
		/// <summary>
		/// 状態を返します。
		/// </summary>
		/// <returns>The state.</returns>
		public State GetState ()
		{
			return nowState;
		}

		/// <summary>
		/// 状態を変更し、実行完了とします
		/// </summary>
		/// <param name="nextState">Next state.</param>
		public void ChangeState (State nextState)
		{
			//設定中だった場合は実行完了フラグは変更しない
			if (nowState.Equals (State.SETTING)) {
				// Leaving SETTING keeps isExecuted as it was; any other transition clears it, so
				// the new state's one-time work runs on the next IsExecuted check.
				nowState = nextState;
			} else {
				nowState = nextState;
				isExecuted = false;
			}
		}

		/// <summary>
		/// 実行済みの場合はTrueを返し、実行済みとする
		/// </summary>
		/// <returns><c>true</c>, if executed was ised, <c>false</c> otherwise.</returns>
		public bool IsExecuted ()
		{
			// Test-and-set: the first call after a clearing state change returns false, and every
			// later call returns true until ChangeState clears the flag again.
			bool ret = isExecuted;
			isExecuted = true;
			return ret;
		}

		/// <summary>
		/// 戦闘回数をカウントする
		/// </summary>
		public void AddBattleCount ()
		{
			// There is no upper bound check here, so callers must not advance past
			// TotalBattleCount before the next enemy lookup.
			nowBattleCount++;
		}

		/// <summary>
		/// 状態が操作可能だったらTrue
		/// </summary>
		/// <returns><c>true</c>, if operatable was ised, <c>false</c> otherwise.</returns>
		public bool IsOperatable ()
		{
			return nowState.Equals (State.READY);
		}

		/// <summary>
		/// パズル操作可能判定
		/// </summary>
		/// <returns><c>true</c> if this instance is puzzle operatable; otherwise, <c>false</c>.</returns>
		public bool IsPuzzleOperatable ()
		{
			// Pieces can be moved in both READY and ACTION, but IsAdvanceTime lets time run only
			// in ACTION.
			return IsOperatable () || nowState.Equals (State.ACTION);
		}

		/// <summary>
		/// 時間を進めることができる状態だったらTrue
		/// </summary>
		/// <returns><c>true</c>, if advance time was ised, <c>false</c> otherwise.</returns>
		public bool IsAdvanceTime ()
		{
			return nowState.Equals (State.ACTION);
		}

		/// <summary>
		/// 現在の戦闘回を取得する
		/// </summary>
		/// <returns>The now battle count.</returns>
		public int GetNowBattleCount ()
		{
			// Converts the zero-based index into a one-based number, so index 0 is reported as
			// battle 1.
			return nowBattleCount + 1;
		}
		#endregion

		#region ターゲット系
		public bool IsTargetEnemyDead ()
		{
			// Checks the group's stored target slot, not the TargetEnemy object.
			return IsEnemyDead (enemyAllData.GetEnemyGroupForBattleCount (nowBattleCount).targetEnemySlot);
		}

		public void SetTarget (Enemy enemy)
		{
			targetEnemy = enemy;
		}

		public void SetTargetSlot (EnemySlot slot)
		{
			enemyAllData.GetEnemyGroupForBattleCount (nowBattleCount).targetEnemySlot = slot;
		}

		/// <summary>
		/// ターゲットにしているエネミーのステータスデータを取得する
		/// </summary>
		public PawnStatusData GetTargetEnemy ()
		{
			return GetPawnData (enemyAllData.GetEnemyGroupForBattleCount (nowBattleCount).targetEnemySlot);
		}



		/// <summary>
		/// バトルログに記録されているプレイヤーの人数を取得する
		/// </summary>
		/// <returns>The joining person count.</returns>
		public int GetJoiningPersonCount ()
		{
			// Without any log, only the local player is counted.
			if (DataManager.BattleLog == null) {
				return 1;
			}
			// Iterates over a copy of the shared log.
			var battleLog = new List<Battlelog_TableJson>(DataManager.BattleLog);

			// Duplicate user ids collapse in the set, so entries from users 5, 5 and 8 give 2, and
			// an empty log gives 0.
			var memberSet = new HashSet<int> ();
			foreach (var log in battleLog) {
				var id = (int)log.data.user_id;
				if (!memberSet.Contains (id)) {
					memberSet.Add (id);
				}
			}
			return memberSet.Count;
		}

		/// <summary>
		/// 渡されたスロットの倍率を取得する
		/// </summary>
		/// <returns>The facter.</returns>
		public float GetFacter (AllySlot slot)
		{
			return GetPawnData (slot).factor;
		}

		/// <summary>
		/// 戦闘時の属性相性を計算する
		/// </summary>
		/// <returns>The attr affinity.</returns>
		public AttrbuteAffinity GetAttrAffinity (AllySlot allySlot, EnemySlot enemySlot)
		{
			return AtkCalc.SeekAttrAffinity (GetPawnData (allySlot).attr, GetPawnData (enemySlot).attr);
		}
		#endregion

		/// <summary>
		/// ダメージ計算を開始する
		/// </summary>
		/// <param name="enemyList">Enemy list.</param>
		public void StartCalc (List<Enemy> enemyList)
		{
			gameMaster.StartCalc (enemyList);
		}

		//ステージが始まる前の予想攻撃値を取得する
		public int GetDamagePerAlly (AllySlot slot)
		{
			// The prediction is made against the selected Enemy's data, or against the group's
			// target slot when no Enemy is selected.
			PawnStatusData enemyData = new PawnStatusData ();
			if (TargetEnemy == null) {
				enemyData = GetTargetEnemy ();
			} else {
				enemyData = TargetEnemy.EnemyStatusData;
			}

			// Allies with non-positive max HP, dead allies and allies without a positive factor
			// predict 0 before any calculation is done.
			if (GetPawnData (slot).maxHp <= 0) {
				return 0;
			}
			if (GetPawnData (slot).IsDead ()) {
				return 0;
			}
			if (GetPawnData (slot).factor <= 0f) {
				return 0;
			}
			// Raw damage including leader and helper bonuses, then reduced by the enemy's
			// defences.
			int ans = AtkCalc.CalcDamage (GetPawnData (slot), GetLeaderData (), GetHelperData (), enemyData);
			ans = AtkCalc.CalcAfterReductionDamage (ans, enemyData);
			return ans;
		}

		//ステージが始まる前の予想攻撃値を取得する
		public int GetDamagePerEnemy (EnemySlot slot)
		{
			PawnStatusData allyData = new PawnStatusData ();
			// The prediction is made against the targeted character, or against ally slot 0 when
			// none is set.
			if (TargetChara == null) {
				allyData = GetPawnData (AllySlot.SLOT_0);
			} else {
				allyData = TargetChara.AllyStatusData;
			}
			int ans = AtkCalc.CalcDamage (GetPawnData (slot), allyData);
			ans = AtkCalc.CalcAfterReductionDamage (ans, allyData, GetLeaderData (), GetHelperData (), GetPawnData (slot));
			return ans;
		}


		/// <summary>
		/// スキル処理を行う
		/// </summary>
		public void ActSkill (BasePuzzleController ctrl, Character character)
		{
			PawnStatusData allyData = character.AllyStatusData;
			PawnStatusData leaderData = GetLeaderData ();
			PawnStatusData freindData = GetHelperData ();
			AllySkillData skillData = allyData.allySkill;
			List <Enemy> enemyList = ctrl.GetAliveEnemyList (false);
			List<Character> charaList = ctrl.GetAliveAllyList ();

			// An ally without skill data does nothing and returns the game to READY.
			if (skillData == null) {
				ChangeState (State.READY);
				return;
			}

			Enemy enemy = null;
			// ターゲットに出来るエネミーがいない場合、ターゲット内容を変える
			if (TargetEnemy == null || IsTargetEnemyDead ()) {
				// Falls back to the first living enemy, so the alive list must not be empty here.
				enemy = enemyList [0];
			} else {
				enemy = TargetEnemy;
			}

			AllySkillAct act = new AllySkillAct (ctrl, character, enemy, leaderData, freindData);
			act.DoSkill (enemyList, charaList);

			// ドロップ変換効果
			if (skillData.ExistSkill (AllySkillType.PIECE_CONVERSION)) {
				// Gathers the board pieces of each target color and passes them together to the
				// skill action for conversion.
				List<Piece> pieceList = new List<Piece> ();
				foreach (var col in skillData.targetColors) {
					pieceList.AddRange (ctrl.ComparePieceAttr (col));
				}
				act.ChangePiece (pieceList);
			}
		}


		public void DoneSkill (AllySlot slot)
		{
			
		}

		//エネミーのスキル処理を行う
		public void ActSkill (BasePuzzleController ctrl, Enemy enemy)
		{
			// Uses only living allies and enemies; targeting follows TargetChara when it is alive.
			PawnStatusData enemyData = enemy.EnemyStatusData;
			ActionListData actionList = enemyData.actionList;
			List<Character> charaList = ctrl.GetAliveAllyList ();
			List<Enemy> enemyList = ctrl.GetAliveEnemyList (false);

			//ALLY全滅時、敵がドロップ類を発動した時に強制敗北する
			if (charaList.Count == 0) {
				// With no living ally, the controller is told that the enemy skill does not act,
				// and no target is chosen.
				ctrl.NotActEnemySkill ();
				return;
			}

			Character target = null;
			//ターゲットに出来るALLYがいない場合、ターゲット内容を変える
			if (TargetChara == null || TargetChara.AllyStatusData.IsDead ()) {
				// The integer overload of UnityEngine.Random.Range excludes its upper bound, so
				// each living ally is an equally likely target.
				target = charaList [UnityEngine.Random.Range (0, charaList.Count)];
			} else {
				target = TargetChara;
			}
			EnemySkillAct act = new EnemySkillAct (ctrl, enemy, target, CurrentTurn);
			act.DoSkill (charaList, enemyList);
		}

		//エネミーのスキル処理を行う
		public void ActSkill (BasePuzzleController ctrl, Enemy enemy, int enemySlotNum)
		{
			// Replays the results GameMaster already computed for this enemy slot instead of
			// choosing a target, and it passes the full character and enemy lists rather than only
			// the living ones.
			GFTLog.D ("ActSkill Start", true);
			List<Character> charaList = ctrl.GetCharaList ();
			List<Enemy> enemyList = ctrl.GetEnemyList (false);
			List<GameMaster.SkillResult> skillResultList = gameMaster.GetEnemySkillResultList (enemySlotNum);
			EnemySkillAct act = new EnemySkillAct (ctrl, enemy, skillResultList);
			act.DoSkill (charaList, enemyList);
		}

		/// <summary>
		/// 消したお宝の数をカウント加算する
		/// </summary>
		/// <param name="piece">お宝のデータ.</param>
		/// <param name="count">つづったカウント数.</param>
		public void AddVanishPiece (Piece piece, int count)
		{
			// Records the same piece count times; a count of 0 or less records nothing.
			for (int i = 0; i < count; i++) {
				AddVanishPiece (piece);
			}
		}

		/// <summary>
		/// 消したお宝の数をカウント加算する
		/// </summary>
		/// <param name="piece">お宝のデータ.</param>
		public void AddVanishPiece (Piece piece)
		{
			// colorIndex 7 and above is ignored; 6 counts toward the total only; 5 goes to the
			// heal tally; 0 to 4 go to their color's tally. Example: four index-2 pieces, three
			// index-5 pieces and one index-6 piece give a total of 8, pieceCounter[2] of 4 and
			// healCounter of 3.
			if (piece.colorIndex >= 7) {
				return;
			}
			++totalPieceCounter;
			if (piece.colorIndex == 6) {
				return;
			} else if (piece.colorIndex == 5) {
				healCounter++;
			} else {
				pieceCounter [piece.colorIndex]++;
			}
		}


		/// <summary>
		/// 消した数に応じた分、DATAに加算する
		/// </summary>
		public void LiquidationVanishPiece ()
		{
			//コンボ数を加算する
			if (3 <= totalPieceCounter) {
				// With the example total of 8, a combo of 1 becomes 2; a total of 2 would reset it
				// to 0.
				comboCounter++;
			} else {
				comboCounter = 0;
			}
			// The total is cleared before the per-color pass and the color and heal tallies after
			// the heal pass, so each liquidation sees only pieces added since the previous one.
			totalPieceCounter = 0;
			for (int i = 0; i < pieceCounter.Length; i++) {
				//ピースを消した数が0だったら飛ばす
				if (pieceCounter [i] == 0) {
					continue;
				}
				// Color index i selects allies of Attribute i; each gets a factor from that count
				// and the updated combo, and a skill count increase outside the tutorial.
				List<PawnStatusData> memberList = GetAllyListMatchAttr ((Attribute)i);
				for (int j = 0; j < memberList.Count; j++) {
					var member = memberList [j];
					float comboRaiseAmount = AtkCalc.CalcComboRaiseAmount (member, GetLeaderData (), GetHelperData (), comboCounter);
					float factor = AtkCalc.CalcTotalFactor (pieceCounter [i], comboCounter, comboRaiseAmount);
					member.AddFacter (factor);
					if (!DataManager.IsTutorial) {
						member.AddSkillCount (pieceCounter [i]);
					}
					if ((int)member.attr == i) {
						// Applies sphere heal-on-vanish effects using the same color count.
						member.CureSphereHealVanish (pieceCounter [i]);
					}
				}
			}

			for (int i = 0; i < allyTeamData.mainStatusDataList.Count; i++) {
				// With no heal pieces nobody is healed; healCounter does not change inside the
				// loop, so this check either stops at once or never stops the loop.
				if (healCounter <= 0) {
					break;
				}
				var member = allyTeamData.mainStatusDataList [i];
				// Members with non-positive max HP and fallen members receive no heal.
				if (member.maxHp <= 0) {
					continue;
				}
				if (member.hp <= 0) {
					continue;
				}
				//コンボブーストを含んだバフによる加算値を取得する
				float comboRaiseAmount = AtkCalc.CalcComboRaiseAmount (member, GetLeaderData (), GetHelperData (), comboCounter);
				// curePoint is overwritten, not added to, from the heal-piece factor and a combo
				// factor that includes combo-raise bonuses.
				member.curePoint = AtkCalc.CalcHeal (member, GetLeaderData (), GetHelperData (), 
					AtkCalc.CalcPieceFactor (healCounter), AtkCalc.CalcComboFactor (comboCounter, comboRaiseAmount));
			}

			for (int i = 0; i < pieceCounter.Length; i++) {
				pieceCounter [i] = 0;
			}
			healCounter = 0;
		}

		/// <summary>
		/// Returns main members whose attribute equals attr, in slot order; the list is empty when
		/// none match.
		/// </summary>
		private List<PawnStatusData> GetAllyListMatchAttr (Attribute attr)
		{
			List<PawnStatusData> memberList = new List<PawnStatusData> ();
			for (int i = 0; i < allyTeamData.mainStatusDataList.Count; i++) {
				if (allyTeamData.mainStatusDataList [i].attr.Equals (attr)) {
					memberList.Add (allyTeamData.mainStatusDataList [i]);
				}
			}
			return memberList;
		}

		/// <summary>
		/// 総括消し計算をする
		/// </summary>
		public void LiquidationTotalVanish ()
		{
			// Sums the predicted post-reduction damage plus poison damage of each member with a
			// positive factor against the target, then caps that sum at the target's current HP.
			PawnStatusData enemyData = new PawnStatusData ();
			if (TargetEnemy == null) {
				enemyData = GetTargetEnemy ();
			} else {
				enemyData = TargetEnemy.EnemyStatusData;
			}

			int ans = 0;
			for (int i = 0; i < allyTeamData.mainStatusDataList.Count; i++) {
				var member = allyTeamData.mainStatusDataList [i];

				if (member.factor <= 0f) {
					continue;
				}
				int damage = AtkCalc.CalcDamage (member, GetLeaderData (), GetHelperData (), enemyData);
				damage = AtkCalc.CalcAfterReductionDamage (damage, enemyData);
				ans += damage;
				ans += member.GetPoisonDamage ();
			}
			if (enemyData.hp < ans) {
				ans = enemyData.hp;
			}
		}

		/// <summary>
		/// 相手に対してデバフ攻撃をする
		/// </summary>
		public List<DeBuffStatusData> GetAddDeBuffListToEnemyDuringAttack (PawnStatusData allyData)
		{
			// Starts from the debuffs the ally's spheres grant, then lets leader and helper skills
			// each roll every ailment independently, so one attack can yield several debuffs and
			// the same kind twice.
			var debuffList = new List<DeBuffStatusData>();
			debuffList.AddRange(allyData.GetSphereGrantingAbnormalList());

			// リーダースキルのデバフ付与効果
			var lSkill = GetLeaderData ().leaderSkill;
			// Leader and helper data are dereferenced without a null check here, so both must be
			// set.
			if (lSkill != null && lSkill.ExistSkill (LeaderSkillType.DEBUFF_GRANTING)) {
				if (GameUtil.IsElectedPercentage (lSkill.grantPoison)) {
					// Only poison carries a magnitude; the other ailments use 0, and all of them
					// last the skill's turnCount.
					DeBuffStatusData data = new DeBuffStatusData (DeBuffState.POISON, Status.NONE, lSkill.poisonMagni, lSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (lSkill.grantParalysis)) {
					DeBuffStatusData data = new DeBuffStatusData (DeBuffState.PARALYSIS, Status.NONE, 0f, lSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (lSkill.grantSealing)) {
					DeBuffStatusData data = new DeBuffStatusData (DeBuffState.SEALED, Status.NONE, 0f, lSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (lSkill.grantInjury)) {
					DeBuffStatusData data = new DeBuffStatusData (DeBuffState.INJURY, Status.NONE, 0f, lSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (lSkill.grantDisease)) {
					DeBuffStatusData data = new DeBuffStatusData (DeBuffState.ILLNESS, Status.NONE, 0f, lSkill.turnCount, true);
					debuffList.Add (data);
				}
			}

			// フレンドスキルのデバフ付与効果
			var fSkill = GetHelperData ().leaderSkill;
			if (fSkill != null && fSkill.ExistSkill (LeaderSkillType.DEBUFF_GRANTING)) {
				if (GameUtil.IsElectedPercentage (fSkill.grantPoison)) {
					var data = new DeBuffStatusData (DeBuffState.POISON, Status.NONE, fSkill.poisonMagni, fSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (fSkill.grantParalysis)) {
					var data = new DeBuffStatusData (DeBuffState.PARALYSIS, Status.NONE, 0f, fSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (fSkill.grantSealing)) {
					var data = new DeBuffStatusData (DeBuffState.SEALED, Status.NONE, 0f, fSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (fSkill.grantInjury)) {
					var data = new DeBuffStatusData (DeBuffState.INJURY, Status.NONE, 0f, fSkill.turnCount, true);
					debuffList.Add (data);
				}
				if (GameUtil.IsElectedPercentage (fSkill.grantDisease)) {
					var data = new DeBuffStatusData (DeBuffState.ILLNESS, Status.NONE, 0f, fSkill.turnCount, true);
					debuffList.Add (data);
				}
			}
			return debuffList;
		}

		/// <summary>
		/// 味方に対してデバフ攻撃をする
		/// </summary>
		public bool IsAddDeBuffToAlly (PawnStatusData targetData, DeBuffStatusData debuffData)
		{
			// Builds a resistance probability; if that roll is won, the debuff is not applied.
			float probability = 0f;
			// A timed defence against this ailment adds its rate only while its turn count is
			// positive.
			if (targetData.defenceAbnormalTurns [(int)debuffData.debuffState] > 0) {
				probability += targetData.defenceAbnormalRates [(int)debuffData.debuffState];
			}

			// リーダースキルのデバフ防止効果
			var lSkill = GetLeaderData ().leaderSkill;
			if (lSkill != null && lSkill.ExistSkill (LeaderSkillType.DEBUFF_DEFENCE)) {
				switch (debuffData.debuffState) {
				case DeBuffState.POISON:
					probability += lSkill.defPoison;
					break;
				case DeBuffState.PARALYSIS:
					probability += lSkill.defParalysis;
					break;
				case DeBuffState.SEALED:
					probability += lSkill.defSealing;
					break;
				case DeBuffState.INJURY:
					probability += lSkill.defInjury;
					break;
				case DeBuffState.ILLNESS:
					probability += lSkill.defDisease;
					break;
				default:	
					break;
				}
			}

			// フレンドスキルのデバフ防止効果
			var fSkill = GetHelperData ().leaderSkill;
			if (fSkill != null && fSkill.ExistSkill (LeaderSkillType.DEBUFF_DEFENCE)) {
				switch (debuffData.debuffState) {
				case DeBuffState.POISON:
					probability += fSkill.defPoison;
					break;
				case DeBuffState.PARALYSIS:
					probability += fSkill.defParalysis;
					break;
				case DeBuffState.SEALED:
					probability += fSkill.defSealing;
					break;
				case DeBuffState.INJURY:
					probability += fSkill.defInjury;
					break;
				case DeBuffState.ILLNESS:
					probability += fSkill.defDisease;
					break;
				default:
					break;
				}
			}

			// Example for poison: a timed defence of 20, a leader defPoison of 30, no helper bonus
			// and a sphere resistance of 10 add up to 60.
			probability += targetData.GetSphereResistAbormalRate(debuffData.debuffState);

			//耐性判定に当選した場合は付与失敗
			if (GameUtil.IsElectedPercentage (probability)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// 敵に対してデバフ攻撃をする
		/// </summary>
		public bool IsAddDeBuffToEnemy (PawnStatusData targetData, DeBuffStatusData debuffData)
		{
			float probability = 0f;
			// States numbered 6 or higher skip the timed-defence lookup, which covers indexes
			// below 6 only.
			if ((int)debuffData.debuffState < 6 && targetData.defenceAbnormalTurns [(int)debuffData.debuffState] > 0) {
				probability += targetData.defenceAbnormalRates [(int)debuffData.debuffState];
			}

			// 状態異状耐性
			switch (debuffData.debuffState) {
			case DeBuffState.STATUS_DOWN:
				// For STATUS_DOWN the resistance depends on which status is lowered; any other
				// target status adds nothing.
				if (debuffData.targetStatus == Status.ATTACK)	probability += targetData.atkDownResistant;
				if (debuffData.targetStatus == Status.DEFENCE)	probability += targetData.defDownResistant;
				break;
			case DeBuffState.POISON:
				probability += targetData.poisonResistant;
				break;
			case DeBuffState.PARALYSIS:
				probability += targetData.paralysisResistant;
				break;
			case DeBuffState.SEALED:
				probability += targetData.sealedResistant;
				break;
			case DeBuffState.INJURY:
				probability += targetData.injuryResistant;
				break;
			case DeBuffState.ILLNESS:
				probability += targetData.illnessResistant;
				break;
			default:	
				break;
			}

			//耐性判定に当選した場合は付与失敗
			if (GameUtil.IsElectedPercentage (probability)) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// ダメージに対しての回復倍率を取得する(リーダー)
		/// </summary>
		/// <returns>The recovery size when damage.</returns>
		public float GetRecoverySizeWhenDamage ()
		{
			// Leader and helper RECOVERY magnitudes add together; a missing skill or one without
			// RECOVERY adds 0.
			float size = 0f;

			// リーダースキルの回復効果
			var lSkill = GetLeaderData ().leaderSkill;
			if (lSkill != null && lSkill.ExistSkill (LeaderSkillType.RECOVERY)) {
				size += lSkill.occurRecMagni;
			}

			// フレンドスキルの回復効果
			var fSkill = GetHelperData ().leaderSkill;
			if (fSkill != null && fSkill.ExistSkill (LeaderSkillType.RECOVERY)) {
				size += fSkill.occurRecMagni;
			}

			return size;
		}

		/// <summary>
		/// ダメージに対しての回復倍率を取得する(一般ALLY)
		/// </summary>
		/// <returns>The recovery size when damage.</returns>
		/// <param name="statusData">Status data.</param>
		public float GetRecoverySizeWhenDamage (PawnStatusData statusData)
		{
			return statusData.GetSphereHealEffect(RecoveryType.DAMAGE);
		}

		/// <summary>
		/// 残りターン数
		/// </summary>
		public int GetRemainingTurn ()
		{
			// Example with MaxTurn 10: CurrentTurn 10 leaves 0, so IsTurnRemaining is still true,
			// while 11 leaves -1 and makes it false.
			return MaxTurn - CurrentTurn;
		}

		/// <summary>
		/// ターン制限を超えているかどうかを判定するために利用する
		/// </summary>
		/// <returns><c>true</c> if this instance is turn remaining; otherwise, <c>false</c>.</returns>
		public bool IsTurnRemaining ()
		{
			// 残りターンが0以上だったら生き残る
			return GetRemainingTurn () >= 0;
		}

		public int GetNowBattleTurn() {
			// Zero-based turn index within the current battle.
			int nowbattleTurn = CurrentTurn - 1;

			return nowbattleTurn;
		}

	

		/// <summary>
		/// 受けたダメージリストにダメージを追加する
		/// </summary>
		public void AddReceivedDamage ()
		{
			// Expects the multiplayer attack response and its damage value to be present.
			receiveDamageList.Add (DataManager.MultiplayAttackResponse.result.damage.Value);
		}

		//スキルにより増加したダメージを追加する
		public void AddSkillDamage (int skillDamage)
		{
			this.skillDamage += skillDamage;
		}

		//スキルでのダメージ数を取得する
		public int GetSkillDamage ()
		{
			return skillDamage;
		}

		/// <summary>
		/// スキルでのダメージを初期化する
		/// </summary>
		public void ResetSkillDamage ()
		{
			skillDamage = 0;
		}

		/// <summary>
		/// 防御によりダメージを受けたダメージ数を加算する
		/// </summary>
		public void AddDefenceDamage (int defenceDamage)
		{
			this.defenceDamage += defenceDamage;
		}

		/// <summary>
		/// 合計ダメージを返却する
		/// </summary>
		public int GetTotalDamage ()
		{
			// An empty list yields 0; skillDamage is included only after GameEnd has appended it,
			// and received damage is never included.
			int ans = 0;
			foreach (int i in turnDamageList) {
				ans += i;
			}
			return ans;
		}


		/// <summary>
		/// ファクターをリセットする
		/// </summary>
		public void ResetDamage ()
		{
			// Only members with a positive factor are reset; the others are left untouched.
			for (int i = 0; i < allyTeamData.mainStatusDataList.Count; i++) {
				//ファクターが0以下だったら飛ばす
				if (allyTeamData.mainStatusDataList [i].factor <= 0f) {
					continue;
				}
				allyTeamData.mainStatusDataList [i].ResetFactor ();
			}
		}

		//敵が死んでいた場合は、処理を飛ばす
		public void EnemyKill ()
		{
			// targetEnemy must have been set with SetTarget; a target that is already dead is left
			// as it is.
			if (targetEnemy.IsDead ()) {
				return;
			}
			targetEnemy.KillEnemy ();
		}

		#region XML読み込み系
		/// <summary>
		/// Writes into the passed object, whose parameter name hides the field of the same name,
		/// then saves it; the field itself is not changed.
		/// </summary>
		public void UpdatePuzzleData (ProgressionPuzzleData puzzleData)
		{
			// コンティニュー使用回数の保存
			puzzleData.defaultPartyNo = DataManager.DefaultPartyNo;
			puzzleData.puzzleData.buttleCount = nowBattleCount;
			puzzleData.puzzleData.finishCount = TotalBattleCount;
			puzzleData.puzzleData.nowBattleTurn = CurrentTurn;
			puzzleData.helperUserCode = DataManager.Helper_User.code;

			//味方・敵パーティのステータスデータを保存
			puzzleData.allyTeamData = allyTeamData;
			puzzleData.enemyAllData = enemyAllData;

			puzzleData.questKey = DataManager.QuestKey;
			puzzleData.selectedChapterNo = DataManager.SelectedChapterNo;
			puzzleData.selectedEpisodeNo = DataManager.SelectedEpisodeNo;
			puzzleData.selectedStageNo = DataManager.SelectedStageNo;
			puzzleData.selectedLevelIndex = DataManager.SelectedLevelIndex;

			puzzleData.Save ();
			GFTLog.D ("AbstructPuzzleData SavePuzzleData Done", true);
			GFTLog.D ("helperFriendCode:" + puzzleData.helperUserCode, true);
		}

		public void LoadPuzzleData (BasePuzzleController ctrl)
		{
			//コンティニューフラグの読み込み
			puzzleData = Resources.Load ("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
			puzzleData.restart = true;
			puzzleData.Load ();

			// コンティニュー使用回数の読み込み
			DataManager.DefaultPartyNo = puzzleData.defaultPartyNo;

			//味方・敵パーティのステータスデータを読み込み
			allyTeamData = puzzleData.allyTeamData;
			enemyAllData = puzzleData.enemyAllData;
			// GameMaster is rebuilt over the restored data, as in StartGame.
			gameMaster = new GameMaster (this, allyTeamData, enemyAllData);

			//コンティニュー時に必要なデータを読み込み
			nowBattleCount = puzzleData.puzzleData.buttleCount;
			// Battle index and turn are restored, but the combo counter and piece tallies are not.
			CurrentTurn = puzzleData.puzzleData.nowBattleTurn;
			DataManager.QuestKey = puzzleData.questKey;
			DataManager.SelectedChapterNo = puzzleData.selectedChapterNo;
			DataManager.SelectedEpisodeNo = puzzleData.selectedEpisodeNo;
			DataManager.SelectedStageNo = puzzleData.selectedStageNo;
			DataManager.SelectedLevelIndex = puzzleData.selectedLevelIndex;

			GFTLog.D ("AbstructPuzzleData LoadPuzzleData Done", true);
			GFTLog.D ("helperUserCode:" + puzzleData.helperUserCode, true);
		}
		#endregion

		#region maincanvusLogic

		public void DecreaceEnemyHPFromLog ()
		{
			if (DataManager.BattleLog == null) {
				return;
			}
			// Works on a copy of the shared log.
			var battleLog = new List<Battlelog_TableJson>(DataManager.BattleLog);

			List<Battlelog_TableJson> attakcKeyLogList = new List<Battlelog_TableJson> ();
			foreach (var log in battleLog) {
				if (log.data.log_type.Equals ("attack")) {
					attakcKeyLogList.Add (log);
				}
			}
			//昇順に変更
			attakcKeyLogList.Sort ((a, b) => (int)a.created_at - (int)b.created_at);

			//最新の配列のみを取得する、かつ自分のログは除く
			for (int i = attackIndex; i < attakcKeyLogList.Count; i++) {
				var log = attakcKeyLogList [i];
				// The local user's own attacks are skipped, and only other players' positive
				// damage is applied, to both the status data and the displayed enemy, which
				// requires TargetEnemy to be set.
				if (DataManager.user_id.Equals (log.data.user_id)) {
					continue;
				}

				//ログからダメージを取得した場合は計算する
				if (log.data.damage != null && log.data.damage > 0) {
					TargetEnemy.EnemyStatusData.HitDamage (log.data.damage.Value);
					TargetEnemy.HitDamage (log.data.damage.Value, false);
				}
			}
			// Example: 5 attack entries now set attackIndex to 5, so a later call that sees 7
			// processes only positions 5 and 6.
			attackIndex = attakcKeyLogList.Count;
		}

		/// <summary>
		/// ターン終了時の処理を行います
		/// </summary>
		public void ConsumeAllyturn ()
		{
			// コンボ回数を0にする
			comboCounter = 0;
		}

		/// <summary>
		/// ターン終了時の処理を行います
		/// </summary>
		public void ConsumeTurn ()
		{
			// ターン経過
			CurrentTurn++;
			// Temporary time is counted down after the turn advances, and then the every-turn
			// skill charge is added.
			DeleteTemporaryTime ();
			AddSkillCountEveryTurn ();
		}

		/// <summary>
		/// 次回の戦闘に以降する時の処理
		/// </summary>
		public void GotoNextBattle ()
		{
			// nowBattleCount is not changed here; AddBattleCount advances the battle separately.
			comboCounter = 0;
			ResetTemporaryTime ();
			CurrentTurn = 1;
		}

		/// <summary>
		/// スキルをタップしたことによるダメージの加算を行っているかをするかを返却します
		/// </summary>
		public bool IsPutEndSkill ()
		{
			return skillDamage > 0;
		}

		/// <summary>
		/// ゲーム終了
		/// </summary>
		public void GameEnd (bool isGiveUp, bool isLose)
		{
			this.isGiveUp = isGiveUp;
			this.isLose = isLose;
			// Pending skill damage joins turnDamageList as a single entry, so GetTotalDamage
			// includes it.
			if (IsPutEndSkill ()) {
				turnDamageList.Add (skillDamage);
			}

			// Saved progression data is deleted after the result flags and skill damage have been
			// recorded.
			puzzleData = Resources.Load ("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
			puzzleData.Delete ();
		}

		public void GameOver ()
		{
			// Deletes saved progression data without recording flags or skill damage.
			puzzleData = Resources.Load ("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
			puzzleData.Delete ();
		}

		#endregion
	}
}
