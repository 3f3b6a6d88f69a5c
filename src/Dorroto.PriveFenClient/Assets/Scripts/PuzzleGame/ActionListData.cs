/*
 * Decides which of an enemy's skills fire on a turn. ActionListData keeps three lists indexed
 * alike, all filled together by Add: the skill data, an EnemySkillCondition built from it, and a
 * flag. Each turn ShouldInvokeSkill re-evaluates every condition and rewrites every flag, and
 * InvokeSkillData then collects the flagged skills, so it must be called after the evaluation it
 * should reflect. A condition needs the enemy's HP ratio to reach a threshold, and may then follow
 * fixed turns counted from that moment, followed by a repeating cycle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


namespace Dorroto.PriveFenClient.PuzzleGame
{
	// エネミーの行動リスト
	[Serializable]
	public class ActionListData
	{
		[SerializeField]
		private List<EnemySkillCondition> enemySkillConditionList = new List<EnemySkillCondition>();
		[SerializeField]
		private List<EnemySkillData> enemySkillDataList = new List<EnemySkillData>();
		[SerializeField]
		private List<bool> invokeList = new List<bool>();

		public int Count
		{
			get { return skillCount; }
		}

		/// <summary>
		/// Incremented once per Add; ShouldInvokeSkill visits only this many entries.
		/// </summary>
		private int skillCount = 0;

		public void Add( EnemySkillData skillData )
		{
			enemySkillDataList.Add( skillData );
			var enemySkillCondition = new EnemySkillCondition(skillData.conditionRate);
			enemySkillCondition.SetFixTurn(skillData.fixTurn);
			// A null conditionTurns becomes an empty list so SetTurns still runs; with no fixed
			// turns it sets enableFixTurn to 0, which lets the repeating cycle start at once.
			if (skillData.conditionTurns == null)
			{
				enemySkillCondition.SetTurns(new List<int>());
			}
			else
			{
				enemySkillCondition.SetTurns(skillData.conditionTurns);
			}
			enemySkillConditionList.Add(enemySkillCondition);
			invokeList.Add( false );
			++skillCount;
		}

		public bool ShouldInvokeSkill(int max, int remain, int currentTurn)
		{
			bool invoke = false;

			// Every condition is evaluated, even after one fires, because each call both updates
			// that condition's HP state and rewrites its flag.
			for ( int index=0 ; index<skillCount ; ++index)
			{
				if (enemySkillConditionList[index].ShouldInvokeSkill(max, remain, currentTurn))
				{
					invoke = true;
					invokeList[index] = true;
				}
				else
				{
					invokeList[index] = false;
				}
			}

			return invoke;
		}

		public List<EnemySkillData> InvokeSkillData()
		{
			var result = new List<EnemySkillData>();

			for (int index = 0; index < invokeList.Count; ++index)
			{
				if (invokeList[index])
				{
					result.Add( enemySkillDataList[index] );
				}
			}

			return result;
		}
	}

	[Serializable]
	public class EnemySkillCondition
	{
		private float conditionRate = 1f;
		/// <summary>
		/// 0 until the HP threshold is first met, then the turn it was met; it becomes -1 if HP
		/// later rises above the threshold, and is never set again, so this condition stops firing
		/// for good.
		/// </summary>
		private int enableHpTurn = 0;
		private int actionFirstFix = 0;
		/// <summary>
		/// Offset, in turns since the HP threshold was met, where the repeating cycle begins; -1
		/// means not yet known.
		/// </summary>
		private int enableFixTurn = -1;
		private List<EnemyAction>  enemyActionPatern = new List<EnemyAction>();	// 行動パターン
		private List<EnemyAction> enemyActionFix = new List<EnemyAction>();		// ターンでみた時の行動パターン
		private bool alwaysInvoke = false;

		private enum EnemyAction
		{
			NONE = -1,
			NORMAL = 0,
			SKILL = 1,
		}

		public EnemySkillCondition(float conditionRate)
		{
			this.conditionRate = conditionRate;
		}

		/// <summary>
		/// Builds the cycle as fixTurn-1 NORMAL entries followed by one SKILL, e.g. 3 gives
		/// [NORMAL, NORMAL, SKILL], a skill every third turn; 0 leaves the cycle empty.
		/// </summary>
		public void SetFixTurn(int fixTurn)
		{
			if (fixTurn != 0)
			{
				enemyActionPatern.Add(EnemyAction.SKILL);
				for (int index = 0; index < fixTurn - 1; ++index)
				{
					enemyActionPatern.Insert(0, EnemyAction.NORMAL);
				}
			}
		}

		/// <summary>
		/// Expands ascending 1-based turns into one entry per turn up to the last value, with SKILL
		/// at each listed turn: [2, 4] gives [NORMAL, SKILL, NORMAL, SKILL].
		/// </summary>
		public void SetTurns(List<int> turns)
		{
			if (turns.Count != 0)
			{
				actionFirstFix = turns[0];

				int maxTurn = turns[turns.Count-1];
				int actionIndex = 0;
				for (int turn = 0; turn < maxTurn; ++turn)
				{
					int actionTurn = turns[actionIndex]-1;	// 0ベースにするため
					if (turn < actionTurn)
					{
						enemyActionFix.Add(EnemyAction.NORMAL);
					}
					else if (turn == actionTurn)
					{
						enemyActionFix.Add(EnemyAction.SKILL);
						++actionIndex;
					}
				}
			}
			else
			{
				enableFixTurn = 0;
			}
		}

		/// <summary>
		/// With any turn-based data, the HP check must pass first, which also records the turn, and
		/// then the schedule decides. Without it, the condition fires on the call where HP first
		/// reaches the threshold; after that enableHpTurn is non-zero and it returns false.
		/// </summary>
		public bool ShouldInvokeSkill(int max, int remain, int currentTurn)
		{
			if( ExistInvokedSkillByTurn() )
			{
				if (IsVitalityInvokeSkill(max, remain, currentTurn))
				{
					return IsTurnInvokeSkill(currentTurn);
				}
				return false;
			}
			if (enableHpTurn != 0)
			{
				return false;
			}
			return IsVitalityInvokeSkill(max, remain, currentTurn);
		}

		private bool IsVitalityInvokeSkill(int max, int remain, int turn)
		{
			// E.g. remain 400 of max 1000 gives 0.4, which passes a conditionRate of 0.5.
			var remainRate = (float)remain / (float)max;

			if ( remainRate <= conditionRate)
			{
				if (enableHpTurn == 0)
				{
					enableHpTurn = turn;
				}

				return true;
			}
			else
			{
				if (enableHpTurn > 0)
				{
					enableHpTurn = -1;
				}

				return false;
			}

		}

		private bool IsTurnInvokeSkill(int currentTurn)
		{
			if (enableHpTurn <= 0)
			{
				GFTLog.D("IsTurnInvokeSkill false enableHpTurn ", true);
				return false;
			}

			var checkTurn = currentTurn - enableHpTurn;
			// checkTurn is 0 on the turn the HP threshold was recorded. Example: turns [2] gives
			// [NORMAL, SKILL] and fixTurn 3 gives [NORMAL, NORMAL, SKILL]; with enableHpTurn 5,
			// turn 6 fires here and sets enableFixTurn 2, turn 7 reaches cycle index 0 and does
			// not fire, and turn 9 reaches index 2 and fires.
			if (checkTurn < enemyActionFix.Count && enemyActionFix[checkTurn] == EnemyAction.SKILL)
			{
				enableFixTurn = checkTurn + 1;
				GFTLog.D("IsTurnInvokeSkill true ActionFix ", true);
				return true;
			}

			if (checkTurn > actionFirstFix && enableFixTurn < 0)
			{
				// 固定行動の道中くるのに間に合わなかった時は指定のタイミングからスタート
				GFTLog.D("IsTurnInvokeSkill enableFixTurn:" + actionFirstFix, true);
				enableFixTurn = actionFirstFix;
			}

			if (enableFixTurn < 0)
			{
				GFTLog.D("IsTurnInvokeSkill false enableFixTurn ", true);
				return false;
			}

			// While still inside the fixed-turn span, only its SKILL entries fire; the cycle waits
			// until checkTurn passes its end.
			if (enemyActionFix.Count != 0 && checkTurn < enemyActionFix.Count)
			{
				GFTLog.D("IsTurnInvokeSkill false enableFix ", true);
				return false;
			}

			checkTurn -= enableFixTurn;

			if( alwaysInvoke )
			{
				GFTLog.D("IsTurnInvokeSkill true alwaysInvoke ", true);
				return true;
			}

			if ( enemyActionPatern.Count != 0)
			{
				var index = checkTurn % enemyActionPatern.Count;
				if ( enemyActionPatern[index] == EnemyAction.SKILL)
				{
					GFTLog.D("IsTurnInvokeSkill true ActionPatern ", true);
					return true;
				}
			}

			GFTLog.D("IsTurnInvokeSkill false none ", true);

			return false;
		}

		private bool ExistInvokedSkillByTurn()
		{
			if (alwaysInvoke)
			{
				return true;
			}

			if ( 0 < enemyActionFix.Count)
			{
				return true;
			}
		
			if ( 0 < enemyActionPatern.Count)
			{
				return true;
			}

			return false;
		}



	}

}
