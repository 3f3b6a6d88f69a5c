/*
 * Supplies the quest-mode rules and data on top of AbstractGameData, reading shared state from the
 * static DataManager. InitData stores the quest key and fills the piece appearance table from the
 * quest play response. The background and BGM getters turn the selected quest's URLs into names.
 * The win and loss checks compare ally and enemy state against the battle counters.
 * DoGameEndProcedures picks a tutorial, normal-completion or exit request, and hands the first
 * returned message to pushCanvas.
 */
using static Dorroto.PriveFenClient.Sdk.Net.Message;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// クエストゲームで使用するデータ
	/// </summary>
	public class QuestGameData : AbstractGameData
	{
		/// <summary>
		/// Calls the inherited StartGame once the base constructor has run, so a new instance
		/// starts a game without a separate call.
		/// </summary>
		public QuestGameData( ) : base()
		{
			this.StartGame();
		}

		public override void InitData()
		{
			BaseTime = 5.0f;

			// QuestKey is copied only when a play response exists; otherwise the earlier
			// DataManager.QuestKey stays, and that value is what the loss or give-up exit request
			// sends.
			if( DataManager.QuestPlayResponse != null )
			{
				DataManager.QuestKey = DataManager.QuestPlayResponse.result.quest_key;
			}

			SetApears();
		}

		/// <summary>
		/// Fills apears for six colours, indexed by the PieceColor value cast to int. With no play
		/// response every colour gets 1. Otherwise each colour takes the server's count, and each
		/// of those nullable fields must hold a value, because reading .Value on an empty one
		/// throws.
		/// </summary>
		protected void SetApears()
		{
			if( DataManager.QuestPlayResponse == null )
			{
				apears[(int)PieceColor.ELEMENT_RED] = 1;
				apears[(int)PieceColor.ELEMENT_BLUE] = 1;
				apears[(int)PieceColor.ELEMENT_GREEN] = 1;
				apears[(int)PieceColor.ELEMENT_YELLOW] = 1;
				apears[(int)PieceColor.ELEMENT_PURPLE] = 1;
				apears[(int)PieceColor.ELEMENT_HEAL] = 1;
			}
			else
			{
				apears[(int)PieceColor.ELEMENT_RED] = DataManager.QuestPlayResponse.result.quest.data.board.element.red.Value;
				apears[(int)PieceColor.ELEMENT_BLUE] = DataManager.QuestPlayResponse.result.quest.data.board.element.blue.Value;
				apears[(int)PieceColor.ELEMENT_GREEN] = DataManager.QuestPlayResponse.result.quest.data.board.element.green.Value;
				apears[(int)PieceColor.ELEMENT_YELLOW] = DataManager.QuestPlayResponse.result.quest.data.board.element.yellow.Value;
				apears[(int)PieceColor.ELEMENT_PURPLE] = DataManager.QuestPlayResponse.result.quest.data.board.element.purple.Value;
				apears[(int)PieceColor.ELEMENT_HEAL] = DataManager.QuestPlayResponse.result.quest.data.board.element.heal.Value;
			}
		}

		/// <summary>
		/// 背景ファイルの名前を取得する
		/// </summary>
		public override string GetBackgroundName()
		{
			// Requires SelectQuestData to be set. Returns the name that ComUtil.FilenameWithUrl
			// derives from the battle image URL, or null when the quest has no URL.
			string bgPath = DataManager.SelectQuestData.image_battle_url;

			if( bgPath != null )
			{
				GFTLog.D( "GetBackgroundName Path:" + bgPath );
				return ComUtil.FilenameWithUrl( bgPath );
			}

			return null;
		}

		/// <summary>
		/// 通常戦BGMを取得する
		/// </summary>
		public override BgmNum GetNormalBGMNum()
		{
			// GetNormalBGMName is evaluated twice on a hit, so its debug log appears twice. A name
			// that is not in bgmNumDictionary is logged as an error and falls back to
			// BgmNum.QUEST.
			if( SoundConstants.bgmNumDictionary.ContainsKey( GetNormalBGMName() ) ) 
			{
				return SoundConstants.bgmNumDictionary[GetNormalBGMName()];
			}
			GFTLog.E( "GetNormalBGMNum NotFound" );
			return BgmNum.QUEST;
		}

		/// <summary>
		/// 通常戦BGMの名前を取得する
		/// </summary>
		private string GetNormalBGMName()
		{
			// Returns string.Empty instead of null when the URL is missing, so the caller's
			// dictionary lookup always receives a string.
			string normalBGMPath = DataManager.SelectQuestData.audio_normal_url;

			if( normalBGMPath != null )
			{
				GFTLog.D( "GetNormalBGMName Path:" + normalBGMPath );
				return ComUtil.FilenameWithUrl( normalBGMPath );
			}

			return string.Empty;
		}

		/// <summary>
		/// ボス戦BGMを取得する
		/// </summary>
		public override BgmNum GetBossBGMNum()
		{
			// Same lookup as the normal BGM, but an unknown name falls back to BgmNum.QUEST_BOSS.
			if( SoundConstants.bgmNumDictionary.ContainsKey( GetBossBGMName() ) ) 
			{
				return SoundConstants.bgmNumDictionary[GetBossBGMName()];
			}
			GFTLog.E( "GetBossBGMNum NotFound" );
			return BgmNum.QUEST_BOSS;
		}

		/// <summary>
		/// ボス戦BGMの名前を取得する
		/// </summary>
		private string GetBossBGMName()
		{
			string bossBGMPath = DataManager.SelectQuestData.audio_boss_url;

			if( bossBGMPath != null )
			{
				GFTLog.D( "GetBossBGMName Path:" + bossBGMPath );
				return ComUtil.FilenameWithUrl( bossBGMPath );
			}

			return string.Empty;
		}

		/// <summary>
		/// プレイヤー全滅判定
		/// </summary>
		/// <returns>TRUE:全滅 / FALSE:生存</returns>
		override public bool IsGameOver()
		{
			return !allyTeamData.ExistAliveAlly();
		}

		/// <summary>
		/// 敵全滅判定
		/// </summary>
		/// <returns>TRUE:全滅 / FALSE:生存</returns>
		override public bool IsEnemyAllDead()
		{
			// Counts only the enemy group for the current nowBattleCount, so enemies in later
			// battles do not keep this false.
			return enemyAllData.GetEnemyGroupForBattleCount( nowBattleCount ).GetAliveEnemyCount() == 0;
		}

		/// <summary>
		/// ボスフロアかの判定
		/// </summary>
		/// <returns>TRUE:ボスフロア / FALSE:ボスフロアではない</returns>
		override public bool IsBossFloor()
		{
			// Requires exact equality; for example, with TotalBattleCount 3 only battle 3 counts
			// as the boss floor.
			return ( GetNowBattleCount() == TotalBattleCount );
		}

		/// <summary>
		/// ゲームクリア判定
		/// </summary>
		/// <returns>TRUE:ゲームクリア / FALSE:ゲームクリアではない</returns>
		override public bool IsGameClear()
		{
			// 戦闘カウントが上限に達した時点でクリア
			return GetNowBattleCount() >= TotalBattleCount;
		}

		/// <summary>
		/// ゲーム攻撃処理中に実行処理を記載
		/// </summary>
		public override void DoGameAttackProcedures( PriveFenClientBaseBehaviour baseBehaviour, DoneRequest pushCanvas )
		{
			// Quests do no work in this phase, so the callback gets null and the flow continues at
			// once.
			pushCanvas.Invoke( null );
		}

		/// <summary>
		/// ゲーム受付処理中に実行処理を記載
		/// </summary>
		public override void DoGameReceiveProcedures( PriveFenClientBaseBehaviour baseBehaviour, DoneRequest pushCanvas )
		{
			pushCanvas.Invoke( null );
		}

		/// <summary>
		/// ゲーム終了処理中に実行処理を記載
		/// </summary>
		public override void DoGameEndProcedures( PriveFenClientBaseBehaviour baseBehaviour, DoneRequest pushCanvas )
		{
			// Either isLose or isGiveUp sends the game to the exit request instead of a completion
			// request.
			if( !isLose && !isGiveUp )
			{
				GFTLog.D( "DoGameEndProcedures TutorialNum:" + DataManager.TutorialNum );
				GFTLog.D( "DoGameEndProcedures PrefTutoeialNum:" + DataManager.PrefTutorialNum );
				GFTLog.D( "DoGameEndProcedures IsTutorial:" + DataManager.IsTutorial );
				if( DataManager.IsTutorial )
				{
					// On error the callback returns before calling pushCanvas, so the caller's
					// continuation never runs.
					new TutorialQuestCompleteProcedures( baseBehaviour ).Start( ( messageList, IsError ) =>
					{
						// エラー時は処理をスキップする
						if( IsError ) return;

						GFTLog.D( "TutorialQuestCompleteProcedures" );

						// チュートリアルを進める
						if( DataManager.TutorialNum == Constants.TutorialNum.STAGE_1 )
						{
							// STAGE_1 advances PrefTutorialNum to STAGE_2. STAGE_2 sets it to NONE
							// and records the tutorial-end event. Any other TutorialNum leaves it
							// unchanged.
							DataManager.PrefTutorialNum = Constants.TutorialNum.STAGE_2;
						}
						else if( DataManager.TutorialNum == Constants.TutorialNum.STAGE_2 )
						{
							// チュートリアル終了
							DataManager.PrefTutorialNum = Constants.TutorialNum.NONE;

							GFTLog.D( "CheckTrackLog EventTutorial" );
							TrackLog.EventTutorial(); // チュートリアル終了時計測
						}

						// ユーザー情報(新規フラグ)を更新する
						new Procedures( baseBehaviour, true ).DorrotoGiftUserSetRequest( ( m ) =>
						{
							// Pushes the first message from the tutorial completion, not from this
							// user update. Nothing is pushed when the update shows a dialog, and
							// messageList must not be empty.
							if( m.IsShowDialog ) return;
							pushCanvas.Invoke( messageList[0] );
						} );
					} );
				}
				else
				{
					// TutorialNum is set to NONE before the request is made, whatever its result.
					GFTLog.D( "QuestCompleteProcedures" );

					// チュートリアルを進める
					DataManager.TutorialNum = Constants.TutorialNum.NONE;

					// CheckTrackLog runs only after a successful completion, before the first
					// message is pushed.
					new QuestCompleteProcedures( baseBehaviour ).Start( ( messageList, IsError ) =>
					{
						// エラー時は処理をスキップする
						if( IsError ) return;
						
						// トラックログ
						CheckTrackLog();
						
						pushCanvas.Invoke( messageList[0] );
					} );
				}
			}
			else
			{
				// Sends the quest key and the battle count reached, then pushes the first returned
				// message.
				new QuestExitProcedures( baseBehaviour ).Add( DataManager.QuestKey, GetNowBattleCount() ).Start( ( messageList, IsError ) =>
				{
					// エラー時は処理をスキップする
					if( IsError ) return;

					pushCanvas.Invoke( messageList[0] );
				} );
			}
		}

		/// <summary>
		/// トラックログチェック
		/// </summary>
		private void CheckTrackLog()
		{
			// ステージコンプ・レベル計測
			if( DataManager.PlayQuestFindAllQuestWithPlayStatusResponse != null )
			{
				// The guard checks a different response, so SelectQuestData and
				// SelectPlayQuestData must both be set with values here.
				int questId = DataManager.SelectQuestData.id.Value;
				bool isClear = DataManager.SelectPlayQuestData.play_status.is_clear.Value;
				
				GFTLog.D( "CheckTrackLog QuestId:" + questId + " isClear:" + isClear );

				// まだコンプしてない
				if( !isClear )
				{
					// Only quest ids 5, 10, 20 and 30 that are not yet marked clear fire an event.
					// For example, quest 10 with is_clear false records EventStage10, and other
					// ids record nothing.
					switch( questId )
					{
						case 5:
							GFTLog.D( "CheckTrackLog EventStage5" );
							TrackLog.EventStage5();
							break;
						case 10:
							GFTLog.D( "CheckTrackLog EventStage10" );
							TrackLog.EventStage10();
							break;
						case 20:
							GFTLog.D( "CheckTrackLog EventStage20" );
							TrackLog.EventStage20();
							break;
						case 30:
							GFTLog.D( "CheckTrackLog EventStage30" );
							TrackLog.EventStage30();
							break;
						default:
							break;
					}
				}
				else
				{
					GFTLog.D( "CheckTrackLog Quest is Already Clear" );
				}
			}
			else
			{
				GFTLog.D( "CheckTrackLog QuestData is null" );
			}

			// レベルが上がったかどうか
			if( DataManager.QuestCompleteResponse != null && DataManager.QuestCompleteResponse.result.experience.player != null )
			{
				GiftQuestComplete_Player playerData = DataManager.QuestCompleteResponse.result.experience.player;

				// The level check needs both ranks; if either is missing, the check is only
				// logged.
				if( playerData.before != null && playerData.before.rank.HasValue && playerData.after != null && playerData.after.rank.HasValue )
				{
					int before = playerData.before.rank.Value;
					int after = playerData.after.rank.Value;

					// Fires only when the rank crosses the threshold in this completion. For
					// example, 9 to 11 records EventLevel10, while 10 to 12 does not.
					GFTLog.D( "CheckTrackLog BeforeRank:" + before + " AfterRank:" + after );
					
					// ユーザーレベル10になったか
					if( before < 10 && after >= 10 )
					{
						GFTLog.D( "CheckTrackLog EventLevel10" );
						TrackLog.EventLevel10();
					}
				}
				else
				{
					GFTLog.D( "CheckTrackLog QuestCompleteResponse before or after is null" );
				}
			}
			else
			{
				GFTLog.D( "CheckTrackLog QuestCompleteResponse is null" );
			}
		}


	}
}
