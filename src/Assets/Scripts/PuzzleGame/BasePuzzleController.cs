/*
 * Runs one puzzle battle scene in Unity: it lays out a staggered board of 7 columns by 6 rows of
 * piece objects, turns a press and drag into a chain that is removed, refilled and dropped, and
 * runs the turn cycle of player attack, enemy actions and buff or debuff upkeep. Update is the
 * hub: it reads the state held by the AbstractGameData instance, runs each state's entry work
 * while gameData reports it as not yet executed, drives the enemy action sub-machine, counts down
 * the input timer and polls input. Public callback methods (damage text completion, enemy action
 * steps, piece move completion, game over fall) are where the flow resumes after an animation, so
 * many steps continue only once those are called. Quest runs are saved at READY and rebuilt from
 * the saved asset on restart, multiplayer runs send attacks and read battle logs through gameData,
 * and a scripted tutorial takes over board colors, covers and input in fixed battles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Modal.Tutorial;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using DoneRequest = Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// Scene controller that owns the board arrays, the enemy and character views and all tutorial
    /// flags; rules and numbers live in gameData, and this class shows them on screen and moves
    /// gameData's state forward.
    /// </summary>
    public class BasePuzzleController : PriveFenClientBaseBehaviour
    {
        /// <summary>
        /// World y of row 0; each row above adds differencePosY, so row 5 of an unshifted column
        /// sits at -2.57 + 5 * 0.81 = 1.48.
        /// </summary>
        private const float firstPosY = -2.57f;
        /// <summary>
        /// Subtracted for i in -3..3 where i % 2 == 0, which are array columns 1, 3 and 5; at about
        /// half a row, it makes those columns sit between the rows of their neighbours.
        /// </summary>
        private const float offsetY = 0.408f; //偶数列は一個下にプレートを出すためにずらす
        /// <summary>
        /// Column spacing in world units; column i from -3 to 3 sits at x = 0.735 * i, so the board
        /// spans x -2.205 to 2.205.
        /// </summary>
        private const float differencePosX = 0.735f;        //ズレ
        /// <summary>
        /// Row spacing in world units; FallPiece also moves a piece down by this much for each
        /// empty cell under it.
        /// </summary>
        private const float differencePosY = 0.81f;         //ズレ
        private const float z = 0f;
        /// <summary>
        /// Anchored y given to a single large enemy, which SetEnemyPosition puts at x 0.
        /// </summary>
        private const float LargeEnemyFirstPosY = 100f;
        /// <summary>
        /// Anchored y for medium enemies in SetEnemyPosition.
        /// </summary>
        private const float MediumEnemyFirstPosY = -65f;
        /// <summary>
        /// Anchored y for small enemies in SetEnemyPosition.
        /// </summary>
        private const float SmallEnemyFirstPosY = -165f;
        /// <summary>
        /// Width budget of the enemy row; SetEnemyPosition takes a quarter of it, 93.75, as its
        /// spacing unit.
        /// </summary>
        private const float enemyMaxWidth = 375;
        /// <summary>
        /// Chain size at which the held piece is kept and turned into a miracle piece instead of
        /// vanishing; compared with the result of compareChecker.CheckCompare.
        /// </summary>
        private const int miracleCount = 5;

        /// <summary>
        /// Created in Start with this controller and used only to measure the chain under the held
        /// piece.
        /// </summary>
        private CompareChecker compareChecker;
        /// <summary>
        /// Game model chosen in Awake by battle type; it holds the state, turn counts and pawn
        /// data, and the views here follow it.
        /// </summary>
        private AbstractGameData gameData;

        [SerializeField]
        private Canvas debugUICanvas;
        [SerializeField]
        private Button debugButton;
        [SerializeField]
        private Text[] textPawnIds;
        [SerializeField]
        private Text[] textAttrs;
        [SerializeField]
        private Text[] textRaces;
        [SerializeField]
        private Canvas gameUICanvas;
        /// <summary>
        /// Its viewport rect is set by InitCamera so the UI keeps a 9:16 area on any screen.
        /// </summary>
        public Camera gameUICamera;
        [SerializeField]
        private Canvas tutorialCanvas;
        [SerializeField]
        private SkillWindow skillWindow;
        [SerializeField]
        private SkillDetailWindow skillDetailWindow;
        [SerializeField]
        private SkillStartEffect skillStartAnim;
        [SerializeField]
        protected Canvas questCanvas;
        [SerializeField]
        public QuestHeader questHeader;
        [SerializeField]
        protected Canvas multiCanvas;
        [SerializeField]
        protected MultiHeader multiHeader;
        [SerializeField]
        protected GameObject groupDamageText;
        public GameObject groupHitEffect;
        [SerializeField]
        protected LogWindow multiLogWindow;
        [SerializeField]
        private Background background;
        [SerializeField]
        private FloorText floorText;
        [SerializeField]
        private BossText bossText;
        [SerializeField]
        private BossAlert bossAlert;
        [SerializeField]
        private ComboText comboText;
        [SerializeField]
        private ComboTextNum comboTextNum;
        [SerializeField]
        private Timer timer;
        /// <summary>
        /// Music picked in init and again on each STANDBY entry; faded in when enemies appear,
        /// after a restore and after a continue.
        /// </summary>
        private BgmNum bgmNum;
        [SerializeField]
        private GameObject pieceObj;
        [SerializeField]
        private GameObject vanishObj;
        [SerializeField]
        private GameObject breakObj;
        [SerializeField]
        private GameObject sEnemyObj;
        [SerializeField]
        private GameObject mEnemyObj;
        [SerializeField]
        private GameObject lEnemyObj;
        [SerializeField]
        private CongratulationText congratulationText;
        [SerializeField]
        private GameObject gameoverText;
        /// <summary>
        /// Captured in Awake so Continue can put the game over text back after FallGameOver has
        /// moved it down.
        /// </summary>
        private Vector3 defaultGameOverTextPos;
        [SerializeField]
        private GameObject damageTextObj;
        [SerializeField]
        private Character[] characters;
        /// <summary>
        /// Enemy views in slot order; after SortEnemys the array runs left to right and each index
        /// is the EnemySlot used with gameData, so the two must stay aligned.
        /// </summary>
        private Enemy[] enemys;
        /// <summary>
        /// Index into the x-sorted alive-enemy list of the next enemy to act during ENEMY_ATTACK;
        /// reset to 0 at FINISH and in Continue.
        /// </summary>
        private int enemyIndex;
        /// <summary>
        /// Enemy now acting; the enemy action callbacks further down all work on this one.
        /// </summary>
        private Enemy attackEnemy;

        /// <summary>
        /// Piece under the pointer during a drag, or null when nothing valid is held; OnClickUp
        /// removes a chain only while it is set.
        /// </summary>
        private GameObject holdObj;
        /// <summary>
        /// Indexed [column, row]; rows 0 to 5 are the visible board and rows 6 to 11 hold new
        /// pieces from ReCreatePiece until FallPiece moves them down.
        /// </summary>
        public GameObject[,] pieceObjs;
        /// <summary>
        /// One break-effect object per board cell, played when the piece there vanishes and handed
        /// to UnFreeze for frozen neighbours.
        /// </summary>
        public GameObject[,] vanishObjs;

        /// <summary>
        /// Seconds left in the input phase; counts down only while gameData.IsAdvanceTime() is
        /// true, and on going below 0 the turn is calculated.
        /// </summary>
        private float time;
        /// <summary>
        /// Length of the input phase: 5 seconds plus gameData.GetAddTime(), reset on each change to
        /// ACTION, or taken from the saved data on restore.
        /// </summary>
        private float operateTime;
        /// <summary>
        /// Seconds until the next poll of the multiplayer log; ReceiveLog and AfterAllyAttack put
        /// it back to 30.
        /// </summary>
        private float logIntervalTime = 30f;
        /// <summary>
        /// Delay before a tap counts on the clear or game over screen, reduced by frame time while
        /// in those states.
        /// </summary>
        private float tapIntervalTime = 1f;

        /// <summary>
        /// Six color weights from gameData; ReCreatePiece draws refill colors from these and they
        /// are saved as firstAppear.
        /// </summary>
        private int[] apears = new int[6];
        /// <summary>
        /// Second copy of the same weights; SetPiece draws a full board from these and they are
        /// saved as appear.
        /// </summary>
        private int[] nowApears = new int[6];

        /// <summary>
        /// Set by the first accepted tap on the clear or game over screen, so that tap is handled
        /// once.
        /// </summary>
        private bool isTaped;
        /// <summary>
        /// Keeps the rescue request dialog to one showing per scene.
        /// </summary>
        private bool isConfirmed;
        private bool isAnimation;                                //ピース操作制御用のフラグ
        /// <summary>
        /// True while the held piece's chain reaches miracleCount and that piece is not already a
        /// miracle piece; DeletePiece reads and then clears it.
        /// </summary>
        private bool isMiracle;
        /// <summary>
        /// Guards the scene-ending paths so the end procedures and scene load run only once.
        /// </summary>
        private bool isSendEnd;

        /// <summary>
        /// Damage and heal text objects still playing; each counter call adds one,
        /// OnCompleteDamageCallback removes one, and an empty queue is the cue to move the turn on.
        /// </summary>
        private Queue<GameObject> damageTextQueue = new Queue<GameObject>();

        private AnimationState animationState;  // アニメーションの状態

        [SerializeField]
        private MultiPlayTutorial Tutorial;
        /// <summary>
        /// Slot of the ally whose skill was last started, set in OnCompleteStartSkillAnimation.
        /// </summary>
        private AllySlot actSkillAllySlot = AllySlot.NONE;
        /// <summary>
        /// Set by ActSkill and read once the skill start animation completes.
        /// </summary>
        private Character actSkillCharacter;

        /// <summary>
        /// Delay step for the game over fall; FallOffScreen multiplies it by a running piece
        /// counter.
        /// </summary>
        private float delay = 0.03f;

        /// <summary>
        /// Tutorial UI objects from here on are looked up by name in InitTutorial, which runs only
        /// when DataManager.IsTutorial is set.
        /// </summary>
        private Transform tutorialTransform;
        private TutorialGoodText textGood;
        private GameObject coverAll;
        private GameObject coverOtherChara;
        private GameObject coverOtherEnemy;
        private GameObject coverOtherOneChara;
        private GameObject objImageArrow;
        private TutorialArrowImage arrowImage;
        private RectTransform rectImageArrow;
        /// <summary>
        /// Cells as {column, row} indexes into pieceObjs; PreparationTapTutorial gives them color
        /// index 2 and BeforeTapTutorial makes only these tappable.
        /// </summary>
        private List<int[]> tapGreenPosList = new List<int[]>()
        {
            new int[2] { 3, 2 },
            new int[2] { 3, 3 },
            new int[2] { 4, 2 },
        };
        /// <summary>
        /// Cells around that group; any holding color index 2 are set to 0 so the group cannot join
        /// a larger chain.
        /// </summary>
        private List<int[]> tapNotGreenPosList = new List<int[]>()
        {
            new int[2] { 2, 1 },
            new int[2] { 2, 2 },
            new int[2] { 2, 3 },
            new int[2] { 3, 1 },
            new int[2] { 3, 4 },
            new int[2] { 4, 1 },
            new int[2] { 4, 3 },
            new int[2] { 5, 2 },
            new int[2] { 5, 3 },
        };
        /// <summary>
        /// Cells given color index 5 by PreparationHealTutorial and made the only tappable ones by
        /// BeforeHealTutorial.
        /// </summary>
        private List<int[]> tapHealPosList = new List<int[]>()
        {
            new int[2] { 2, 1 },
            new int[2] { 2, 2 },
            new int[2] { 3, 2 },
        };
        /// <summary>
        /// Neighbours of the heal group; any with color index 5 are set to 0.
        /// </summary>
        private List<int[]> tapNotHealPosList = new List<int[]>()
        {
            new int[2] { 1, 1 },
            new int[2] { 1, 2 },
            new int[2] { 1, 3 },
            new int[2] { 2, 0 },
            new int[2] { 2, 3 },
            new int[2] { 3, 1 },
            new int[2] { 3, 3 },
            new int[2] { 4, 1 },
            new int[2] { 4, 2 },
        };
        /// <summary>
        /// Five cells given color index 2 for the first miracle step; five matches miracleCount, so
        /// tapping them makes a miracle piece.
        /// </summary>
        private List<int[]> tapMiraclePosList = new List<int[]>()
        {
            new int[2] { 2, 1 },
            new int[2] { 2, 2 },
            new int[2] { 3, 2 },
            new int[2] { 3, 3 },
            new int[2] { 4, 2 },
        };
        /// <summary>
        /// Neighbours of the miracle group; any with color index 2 are set to 0.
        /// </summary>
        private List<int[]> tapNotMiraclePosList = new List<int[]>()
        {
            new int[2] { 1, 1 },
            new int[2] { 1, 2 },
            new int[2] { 1, 3 },
            new int[2] { 2, 0 },
            new int[2] { 2, 3 },
            new int[2] { 3, 1 },
            new int[2] { 3, 4 },
            new int[2] { 4, 1 },
            new int[2] { 4, 3 },
            new int[2] { 5, 2 },
            new int[2] { 5, 3 },
        };
        /// <summary>
        /// Cell that must hold the miracle piece in the second miracle step; used by SwapPiece and
        /// BeforeMiracleTutorial.
        /// </summary>
        private int[] tapMiraclePos = new int[2] { 3, 2 };
        /// <summary>
        /// Cells given color index 1 for the attribute piece step and made tappable by
        /// BeforeAttrTutorial.
        /// </summary>
        private List<int[]> tapBluePosList = new List<int[]>()
        {
            new int[2] { 1, 3 },
            new int[2] { 1, 4 },
            new int[2] { 2, 2 },
            new int[2] { 2, 3 },
            new int[2] { 2, 4 },
        };
        /// <summary>
        /// Neighbours of that group; any with color index 1 are set to 0.
        /// </summary>
        private List<int[]> tapNotBluePosList = new List<int[]>()
        {
            new int[2] { 0, 2 },
            new int[2] { 0, 3 },
            new int[2] { 0, 4 },
            new int[2] { 1, 2 },
            new int[2] { 1, 5 },
            new int[2] { 2, 1 },
            new int[2] { 2, 5 },
            new int[2] { 3, 2 },
            new int[2] { 3, 3 },
            new int[2] { 3, 4 },
            new int[2] { 3, 5 },
        };
        /// <summary>
        /// Value passed to arrowImage.SetArrowPos for each tutorial step; each state that reaches a
        /// Before* method has an entry, and a missing key would make the Dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<TutorialState, Vector3> dictArrowPos = new Dictionary<TutorialState, Vector3>()
        {
            { TutorialState.ATTACK, new Vector3(98, -7, -90) },
            { TutorialState.HEAL, new Vector3(0f, -60, -90) },
            { TutorialState.MIRACLE, new Vector3(0, -305, 90) },
            { TutorialState.ATTR_ENEMY, new Vector3(0, 235, 90) },
            { TutorialState.ATTR_PIECE, new Vector3(-97, -250, 90) },
            { TutorialState.SKILL, new Vector3(-180, -390, -90) }
        };
        /// <summary>
        /// Current tutorial step; picks the branch in AfterTapTutorial and AfterAttackTutorial.
        /// </summary>
        private TutorialState tutorialState;
        /// <summary>
        /// Lets DoTutorial run once; set true again in InitTutorial, when a step's dialogs close,
        /// or when a tutorial battle ends.
        /// </summary>
        private bool isDoTutorial;
        /// <summary>
        /// True while the tutorial waits for the player's tap; AfterTapTutorial returns at once
        /// otherwise.
        /// </summary>
        private bool isTutorialTap;
        /// <summary>
        /// Keeps ShowGood to one play until it is cleared for a new step.
        /// </summary>
        private bool isShowedGood;
        /// <summary>
        /// Set after the heal dialogs of stage 1 battle 2, so the next DoTutorial in that battle
        /// goes straight to PreparationHealTutorial.
        /// </summary>
        private bool isTapHeal;
        /// <summary>
        /// False during the first miracle step (make one) and true during the second (use it).
        /// </summary>
        private bool isCreatedMiracle;
        /// <summary>
        /// Set once the fire enemy is tapped; PreparationAttrTutorial then shows the piece step
        /// instead of the enemy step.
        /// </summary>
        private bool isTargeted;
        /// <summary>
        /// Set after the attribute dialogs in AfterAllyAttackAttrTutorial, so later SwapAllyOrder
        /// calls go to ENEMY_ATTACK directly.
        /// </summary>
        private bool isFirstAttacked;
        /// <summary>
        /// Stops the combo and skill review dialogs from opening twice while all enemies are dead.
        /// </summary>
        private bool isShowingDialog;

        /// <summary>
        /// Read-only access to the model for other components.
        /// </summary>
        public AbstractGameData GameData
        {
            get
            {
                return gameData;
            }
        }

        /// <summary>
        /// Remaining turns recorded at the first multiplayer READY; 0 means nothing has been
        /// recorded yet.
        /// </summary>
        private int PrevTurn{ get; set; }
        private bool IsShowMultiTutorial{ get; set; }

        // シーン開始時に呼ばれる
        void Awake()
        {
            // Sets the camera viewport before gameData or any view is built.
            InitCamera();
            // NORMAL, EVENT and any unlisted value get quest data; only MULTI gets multiplayer
            // data.
            switch (DataManager.BattleType) {
                case Constants.BattleNum.NORMAL:
                case Constants.BattleNum.EVENT:
                    gameData = new QuestGameData();
                    break;
                case Constants.BattleNum.MULTI:
                    gameData = new MultiPlayGameData();
                    break;
                default:
                    gameData = new QuestGameData();
                    break;
            }
            // InitData runs before the appear weights are read, so both arrays get the initialised
            // weights.
            gameData.InitData();
            // CopyTo fills the two existing six-slot arrays separately, so later edits to one
            // leave the other and gameData's array alone.
            gameData.Apears.CopyTo(apears, 0);
            gameData.Apears.CopyTo(nowApears, 0);
            // Multiplayer shows remaining turns and player counts; any other battle type hides the
            // header.
            if (DataManager.BattleType.Equals(Constants.BattleNum.MULTI)) {
                multiHeader.RemainingTurn = gameData.GetRemainingTurn();
                multiHeader.MaxPlayer = gameData.MaxRescue;
                multiHeader.NowPlayer = gameData.GetJoiningPersonCount();
            } else {
                multiHeader.gameObject.SetActive(false);
            }
            // A saved run is marked as a restart and loaded into gameData here; Start's init then
            // sees IsRestert() and rebuilds board and enemies from the same asset.
            var progressionPuzzleData = Resources.Load("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
            if (progressionPuzzleData.Exist()) {
                GFTLog.D("data Exist");
                gameData.SetRestert(true);
                gameData.LoadPuzzleData(this);
            }
            // Kept so Continue can undo the drop played by FallGameOver.
            defaultGameOverTextPos = gameoverText.GetComponent<RectTransform>().anchoredPosition3D;
        }

        void Start()
        {
            // Caps the frame rate, which also sets the step size of every Time.deltaTime countdown
            // in Update.
            Application.targetFrameRate = Constants.FPS;
            // Created in Start, after Awake has built gameData.
            compareChecker = new CompareChecker(this);
            // Sets canvases, board, timer length, background and music for the chosen battle type.
            init();
            // The debug button is always hidden here, whatever the inspector says.
            debugButton.gameObject.SetActive(false);
            if (DataManager.IsTutorial) {
                // Tutorial objects are looked up only in tutorial runs; the tutorial methods need
                // these to be set.
                InitTutorial();
            }
        }

        /// <summary>
        /// Keeps a 9:16 portrait area: targetAspect is height over width. On a 1536x2048 screen,
        /// 2048/1536 = 1.333 is below 1.778, so diff = 0.75 and the rect spans x 0.125 to 0.875
        /// with full height; a taller screen gets a centered band of full width instead.
        /// </summary>
        void InitCamera()
        {
            float targetAspect = 1.7777778f;
            float screenAspect = (float)Screen.height / (float)Screen.width;
            if (targetAspect > screenAspect) {
                float diff = screenAspect / targetAspect;
                gameUICamera.rect = new Rect((1f - diff) * 0.5f, 0, diff, 1);
            } else {
                float diff = targetAspect / screenAspect; 
                gameUICamera.rect = new Rect(0, (1f - diff) * 0.5f, 1f, diff);
            }
        }

        /// <summary>
        /// Fills the debug texts slot by slot; the three text arrays must be at least as long as
        /// characters.
        /// </summary>
        private void SetDebugText()
        {
            for (int i = 0; i < characters.Length; i++) {
                PawnStatusData stateData = GetPawnData(characters[i]);
                textPawnIds[i].text = string.Empty + stateData.id;
                textAttrs[i].text = ToStringAttr(stateData.attr); 
                textRaces[i].text = ToStringRace(stateData.race); 
            }
        }

        /// <summary>
        /// Maps an attribute to a one-character label for the debug texts; values other than the
        /// five listed get the default label.
        /// </summary>
        private string ToStringAttr(Attribute attr)
        {
            string label = string.Empty;
            switch (attr) {
                case Attribute.FIRE:
                    label = "火";
                    break;
                case Attribute.WATER:
                    label = "水";
                    break;
                case Attribute.WIND:
                    label = "風";
                    break;
                case Attribute.LIGHT:
                    label = "光";
                    break;
                case Attribute.DARK:
                    label = "闇";
                    break;
                default:
                    label = "無";
                    break;
            }
            return label;
        }

        /// <summary>
        /// Maps a race to a short label for the debug texts; values other than the four listed get
        /// the default label.
        /// </summary>
        private string ToStringRace(Races race)
        {
            string label = string.Empty;
            switch (race) {
                case Races.SPIRIT:
                    label = "精霊";
                    break;
                case Races.GOD:
                    label = "神";
                    break;
                case Races.DRAGON:
                    label = "竜";
                    break;
                case Races.DEVIL:
                    label = "魔";
                    break;
                default:
                    label = "無";
                    break;
            }
            return label;
        }

        /// <summary>
        /// Runs the whole battle each frame: multiplayer log sync, global end checks, one-time
        /// state entry work, per-frame state work, the input timer, piece input and the log poll.
        /// The end checks come first so a state change they make is seen by the switches below in
        /// the same frame.
        /// </summary>
        void Update()
        {
            //操作する前にマルチ通信を行い、敵HPを取得するか判定する
            if (DataManager.BattleType.Equals(Constants.BattleNum.MULTI)) {
                // Only when input is possible and a new log has arrived: end results from the log
                // are applied, new entries are shown and enemy HP is lowered, then the flag is
                // cleared so this runs once per log event.
                if (gameData.IsOperatable() && DataManager.IsBattleLogEvent) {
                    CheckGameFromLog();
                    if (DataManager.BattleLog != null && gameData.LogIndex < DataManager.BattleLog.Count) {
                        multiHeader.NowPlayer = gameData.GetJoiningPersonCount();
                        StartCoroutine(ShowLog());
                        gameData.DecreaceEnemyHPFromLog();
                    }
                    DataManager.IsBattleLogEvent = false;
                }
                // In multiplayer READY, any dead enemy view ends the battle as a clear.
                if (gameData.GetState().Equals(State.READY)) {
                    foreach (Enemy enemy in enemys) {
                        if (enemy.IsDead()) {
                            ChangeState(State.CLEAR);
                        }
                    }
                }
            }
            //ゲームオーバー判定
            if (gameData.IsGameOver() &&
                !gameData.GetState().Equals(State.STANDBY) &&
                !gameData.GetState().Equals(State.GAMEOVER) &&
                !gameData.GetState().Equals(State.IDLE) &&
                !gameData.GetState().Equals(State.TUTORIAL)) {
                // Game over is skipped while in STANDBY, GAMEOVER, IDLE or TUTORIAL, so it cannot
                // fire during a battle change, a tutorial dialog or twice.
                ChangeState(State.GAMEOVER);
            }
            //敵全滅判定
            if (!DataManager.IsTutorial && gameData.IsEnemyAllDead()) {
                // With every enemy dead, a cleared final battle goes to CLEAR; otherwise the next
                // battle is set up.
                if (gameData.IsGameClear()) {
                    // PLAYER_ATTACK is excluded so the attack sequence can finish before the clear
                    // screen.
                    if (!gameData.GetState().Equals(State.CLEAR) &&
                        !gameData.GetState().Equals(State.PLAYER_ATTACK) &&
                        !gameData.GetState().Equals(State.IDLE) &&
                        !gameData.GetState().Equals(State.TUTORIAL)) {
                        ChangeState(State.CLEAR);
                    }
                } else {
                    if (!gameData.GetState().Equals(State.STANDBY) &&
                        !gameData.GetState().Equals(State.IDLE) &&
                        !gameData.GetState().Equals(State.SKILL) &&
                        !gameData.GetState().Equals(State.TUTORIAL)) {
                        // IDLE holds off this branch during the 2-second wait; after it, the
                        // battle count goes up and STANDBY shows the next battle.
                        GotoNextBattle();
                        ChangeState(State.IDLE);
                        CoroutineCommon.CallWaitForSeconds(2f, () => { 
                                gameData.AddBattleCount();
                                ChangeState(State.STANDBY);
                        });
                    }
                }
            }
            // Entry work for the current state; what marks a state as executed lies in gameData.
            if (!gameData.IsExecuted()) {
                //戦闘開始時処理
                switch (gameData.GetState()) {
                    // Moves the background on and shows either the boss alert (every multiplayer
                    // battle and boss floors) or the floor counter, choosing the music to match.
                    case State.STANDBY: 
                        background.GotoNextBattle();
                        if (DataManager.BattleType.Equals(Constants.BattleNum.MULTI)) {
                            bossAlert.PlayAlertAnimation(null);
                            bgmNum = gameData.GetBossBGMNum();
                        } else if (gameData.IsBossFloor()) {
                            //ボス戦闘テキスト
                            bossAlert.PlayAlertAnimation(null);
                            bgmNum = gameData.GetBossBGMNum();
                        } else {
                            //フロアテキスト
                            floorText.ShowFloorText(gameData.GetNowBattleCount(), gameData.TotalBattleCount);
                            bgmNum = gameData.GetNormalBGMNum();
                        }
                        break;
                    // READYフェーズ
                    case State.READY:
                        // Multiplayer READY ends the game when no turns remain; otherwise it may
                        // ask for rescue depending on how far the turn count moved since PrevTurn.
                        if (DataManager.BattleType.Equals(Constants.BattleNum.MULTI)) {
                            multiHeader.RemainingTurn = gameData.GetRemainingTurn();
                            if (!gameData.IsTurnRemaining()) {
                                ChangeState(State.GAMEOVER);
                            } else {
                                //Turnに変化がない場合、救助要求を表示する処理
                                if (PrevTurn == 0) {
                                    PrevTurn = multiHeader.RemainingTurn;
                                    ShowRescueConfirmDialog();
                                    UpdataPuzzleData();
                                //turnが変化していれば救助処理を行わない
                                } else {
                                    // Example: PrevTurn 10 and RemainingTurn 8 give 2, which shows
                                    // the rescue dialog; RemainingTurn 9 gives 1, which plays the
                                    // two tutorials with the dialog between them.
                                    int changeTurn = PrevTurn - multiHeader.RemainingTurn;
                                    //ターンが２つ以上進んでいた場合　救助要求画面を表示
                                    if (changeTurn > 1) {
                                        ShowRescueConfirmDialog();
                                        UpdataPuzzleData();
                                    } else {//ターンが１つ進んでいた場合 チュートリアルを表示
                                        // SETTING blocks input while the tutorials play; the
                                        // second tutorial's callback goes back to READY.
                                        ChangeState(State.SETTING);
                                        Tutorial.Play(MultiPlayTutorial.TutorialType.TUTORIAL01, () => {
                                            ShowRescueConfirmDialog();
                                            UpdataPuzzleData();
                                            Tutorial.Play(MultiPlayTutorial.TutorialType.TUTORIAL02, () => {
                                                ChangeState(State.READY);
                                                return false;
                                            });
                                            return true;
                                        });
                                    }
                                }
                            }
                        } else {
                            // Tutorial runs handle the result of the last attack and start the
                            // next step before the save below, which returns early in tutorials.
                            if (DataManager.IsTutorial) {
                                AfterAttackTutorial();
                                DoTutorial();
                            }
                            // Returns at once outside multiplayer, so quest runs only save
                            // progress here.
                            ShowRescueConfirmDialog();
                            //ゲームデータを一時保存する
                            UpdataPuzzleData();
                        }
                        break;
                    // CALCフェーズ
                    case State.CALC:
                        // GameMaster gets a copy of the enemy list to work out this turn's damage;
                        // PLAYER_ATTACK follows in the same frame.
                        gameData.GameMaster.StartCalc(new List<Enemy>(enemys));
                        GFTLog.D("StartCalc ChangeState PLAYER_ATTACK");
                        ChangeState(State.PLAYER_ATTACK);
                        break;

                    // PLAYER_ATTACKフェーズ
                    case State.PLAYER_ATTACK:
                        // The attack order starts after 1 second; starting it by name lets it be
                        // found by that name.
                        SoundManager.PlaySE(SeNum.BATTLE_ATTACK_PARTY_BEFORE);
                        CoroutineCommon.CallWaitForSeconds(1f, () => { 
                            StartCoroutine("RunAttackToEnemyOrder");
                        });
                        break;

                    // ENEMY_ATTACKフェーズ
                    case State.ENEMY_ATTACK:
                        break;

                    // CLEARフェーズ
                    case State.CLEAR: 
                        // Multiplayer clear plays its tutorial first, under SETTING, and the
                        // congratulation animation runs from its callback; once that tutorial
                        // counts as finished, the state is put back to CLEAR.
                        if (DataManager.BattleType == Constants.BattleNum.MULTI) {
                            ChangeState(State.SETTING);
                            Tutorial.Play(MultiPlayTutorial.TutorialType.TUTORIAL03, () => {
                                congratulationText.DoAnimation();
                                return false;
                            });
                            if (Tutorial.IsFinish(MultiPlayTutorial.TutorialType.TUTORIAL03)) {
                                ChangeState(State.CLEAR);
                            }
                        } else {
                            congratulationText.DoAnimation();
                        }
                        break;

                    // GAMEOVERフェーズ
                    case State.GAMEOVER: 
                        GameOver();
                        break;

                    default:
                        break;
                }
            }

            //一回の動作で１回しか現れてほしくない処理はここで呼ぶ
            switch (gameData.GetState()) {
                // Per-frame work: the enemy action sub-machine advances one step per frame while
                // in ENEMY_ATTACK.
                case State.ENEMY_ATTACK:
                    EnemyAttack();
                    break;
                case State.CLEAR:
                    // On the clear screen, a mouse-up after the 1-second delay stops the
                    // animation, ends the game and moves to IDLE so no further tap is taken.
                    if (tapIntervalTime > 0) {
                        tapIntervalTime -= Time.deltaTime;
                    }
                    if (Input.GetMouseButtonUp(0) && tapIntervalTime <= 0 && !isTaped) {
                        congratulationText.StopAnimation();
                        OnCompleteFadeFlareCallback();
                        isTaped = true;
                        ChangeState(State.IDLE);
                    }
                    break;

                case State.GAMEOVER:
                    // The tap delay runs down while the game over animation plays.
                    if (tapIntervalTime > 0) {
                        tapIntervalTime -= Time.deltaTime;
                    }
                    if (gameData.GetState().Equals(State.IDLE) && 
                        Input.GetMouseButtonUp(0) && 
                        tapIntervalTime <= 0 && 
                        !isTaped) {
                        OnCompleteGameOver();
                        isTaped = true;
                    }
                    break;

                default:
                    break;
            }

            //時間制.
            if (gameData.IsAdvanceTime()) {
                // The timer runs only while gameData allows it; ChangeState to ACTION has already
                // loaded time with operateTime.
                time -= Time.deltaTime;
                timer.SetTimer(time);
            }
            // Time is up: the vanish totals are settled, any held piece is dropped and the turn is
            // calculated; time is refilled for the next round.
            if (time < 0) {
                gameData.LiquidationTotalVanish();
                holdObj = null;
                ChangeState(State.CALC);
                time = operateTime;
                timer.ResetTimer();
            }

            // While pieces are still falling, isAnimation blocks new presses and drags, but a
            // release is still handled.
            if (gameData.IsPuzzleOperatable()) {
                if (!isAnimation) {
                    if (Input.GetMouseButtonDown(0)) {
                        OnClickDown();
                    }
                    if (Input.GetMouseButton(0)) {
                        OnClickDrag();
                    }
                }
                if (Input.GetMouseButtonUp(0)) {
                    OnClickUp();
                }
            }
            // Outside the piece input states, every piece is disabled each frame.
            if (!gameData.IsPuzzleOperatable()) {
                ChangeEnable(false);
            }

            // Polls the server log every 30 seconds; ReceiveLog returns early outside multiplayer
            // but still resets the interval.
            if (logIntervalTime <= 0) {
                ReceiveLog();
            } else {
                logIntervalTime -= Time.deltaTime;
            }
        }

        /// <summary>
        /// True while the debug canvas is active; OnGUI uses the same test to draw the log window.
        /// </summary>
        public bool isDebug()
        {
            return debugUICanvas.gameObject.activeSelf;
        }

        /// <summary>
        /// Offers the rescue request once, in multiplayer only, and only to the player whose
        /// encounter this is while no rescue has been sent to all. Either button leads back to
        /// READY after the modal closes, except when the request's reply shows an error dialog, in
        /// which case the modal stays open.
        /// </summary>
        private void ShowRescueConfirmDialog()
        {
            if (isConfirmed) {
                return;
            }
            if (DataManager.BattleType != Constants.BattleNum.MULTI) {
                return;
            }
            //救助要求を出すのは挑戦者の時のみ
            bool isShowRequestDialog = DataManager.Encounter.user_id == DataManager.user_id && (DataManager.Encounter.rescue_all == null || DataManager.Encounter.rescue_all == 0);
            if (!isShowRequestDialog) {
                return;
            }
            // SETTING keeps puzzle input off while the modal is open.
            ChangeState(State.SETTING);
            isConfirmed = true;
            ModalCommon resqueRequest = null;
            // The variable is declared before the call so the button delegates can close this same
            // modal.
            resqueRequest = ModalCommon.ShowResqueRequest(
                new ModalCommonOptions()
            {
                useAutoClose = false,
                negativeButtonDelegate = () =>
                    {         
                        if (resqueRequest != null) {
                            resqueRequest.CloseTransition(()=>{
                                ChangeState(State.READY);
                            });
                        }
                    },
                positiveButtonDelegate = () =>
                {

                        // The help request is sent first; the modal closes only after a reply
                        // without an error dialog.
                        new Procedures(this).DorrotoGiftMultiplayHelpRequest (new DoneRequest((Message m)=>{
                            //notfoundだった時
                            if (m.IsShowDialog) {
                                return;
                            }
                            if (resqueRequest != null) {
                                resqueRequest.CloseTransition(()=>{
                                    ChangeState(State.READY);
                                });
                            }
                        }));
                }
            }
            );
        }

        /**
         * 背景等の初期化処理
         */
        private void init()
        {
            // Shows the quest canvas or the multiplayer canvas by battle type; later checks of
            // multiCanvas.enabled act as the multiplayer test. A restart rebuilds everything from
            // the saved asset, otherwise a new board is made.
            switch (DataManager.BattleType) {
                case Constants.BattleNum.NORMAL:
                case Constants.BattleNum.EVENT:
                    questCanvas.enabled = true;
                    multiCanvas.enabled = false;
                    break;
                case Constants.BattleNum.MULTI:
                    questCanvas.enabled = false;
                    multiCanvas.enabled = true;
                    break;
                default:
                    questCanvas.enabled = true;
                    multiCanvas.enabled = false;
                    break;
            }
            // Loaded again here because Awake only passed it to gameData; the controller rebuilds
            // its own views from it.
            var progressionPuzzleData = Resources.Load("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
            if (gameData.IsRestert()) {
                GFTLog.D("data exist and restart true");
                LoadPuzzleData(progressionPuzzleData);
            } else {
                SetUpInit();
            }
            // A missing background name is logged and the previous image stays.
            if (gameData.GetBackgroundName() != null) {
                background.SetImage(gameData.GetBackgroundName());
            } else {
                GFTLog.E("BackgroundPath is Null");
            }
            // Normal battle music as the default; STANDBY may replace it with boss music.
            bgmNum = gameData.GetNormalBGMNum();
        }

        /// <summary>
        /// Builds a fresh board and sets the input time. Example: GetAddTime() of 2 gives a
        /// 7-second round.
        /// </summary>
        private void SetUpInit()
        {
            //ピースの生成
            SetPiece();
            //バトル時間設定
            operateTime = 5f;
            operateTime += gameData.GetAddTime();
        }

        /// <summary>
        /// Builds a new board: column i from -3 to 3 goes to array column i + 3 and rows 0 to 5,
        /// each with a break effect at the same spot. Example: i = 0, j = 2 gives x 0 and y -2.57 +
        /// 1.62 - 0.408 = -1.358 at pieceObjs[3, 2].
        /// </summary>
        private void SetPiece()
        {
            // Twelve rows leave room for refill pieces above the board; vanishObjs only needs the
            // six visible rows.
            pieceObjs = new GameObject[7, 12];
            vanishObjs = new GameObject[7, 6];
            //ピースの生成.
            for (int i = -3; i < 4; i++) {
                for (int j = 0; j < 6; j++) {
                    float Offset = 0f;
                    // C# remainder keeps the sign, so -3 % 2 is -1; only i = -2, 0 and 2 (array
                    // columns 1, 3, 5) are shifted down.
                    if (i % 2 == 0) {
                        Offset = offsetY;
                    }
                    GameObject obj = (GameObject)Instantiate(pieceObj);
                    Vector3 pos = new Vector3(differencePosX * i, firstPosY + (differencePosY * j) - Offset, z);
                    obj.transform.position = pos;
                    // Place uses array indexes, matching pieceObjs, not the signed column.
                    GameUtil.GetPiece(obj).place = new Piece.PlaceIndex(i + 3, j);
                    // Board colors come from nowApears; refills in ReCreatePiece use apears.
                    GameUtil.GetPiece(obj).colorIndex = GameUtil.GetColorFromApearList(nowApears);
                    pieceObjs[i + 3, j] = obj;

                    GameObject vanish = (GameObject)Instantiate(breakObj);
                    vanish.transform.position = pos;
                    vanishObjs[i + 3, j] = vanish;
                }
            }
        }

        /// <summary>
        /// Replaces the enemy views for the current battle. Each enemy is made from the prefab for
        /// its size, placed under the UI canvas and left invisible for ShowEnemy to fade in. With
        /// no enemies it logs and returns, leaving enemys as it was.
        /// </summary>
        private void SetEnemy()
        {
            //既存のゲームオブジェクトを消す
            if (enemys != null && enemys.Length > 0) {
                foreach (Enemy enemy in enemys) {
                    if (enemy.gameObject != null) {
                        Destroy(enemy.gameObject);
                    }
                }
            }
            int enemyCount = gameData.GetEnemyCount();
            if (enemyCount == 0) {
                GFTLog.E("enemyCount 0");
                return;
            }
            enemys = new Enemy[enemyCount];
            List<GameObject> sEnemyObjs = new List<GameObject>();
            List<GameObject> mEnemyObjs = new List<GameObject>();
            List<GameObject> lEnemyObjs = new List<GameObject>();
            for (int i = 0; i < enemyCount; i++) {
                GameObject enemyObj;
                // Size codes 1, 2 and 4 pick the small, medium and large prefab; any other value
                // falls back to small.
                switch (gameData.GetEnemySize((EnemySlot)i)) {
                    case 1:
                        enemyObj = (GameObject)Instantiate(sEnemyObj);
                        break;
                    case 2:
                        enemyObj = (GameObject)Instantiate(mEnemyObj);
                        break;
                    case 4:
                        enemyObj = (GameObject)Instantiate(lEnemyObj);
                        break;
                    default:
                        enemyObj = (GameObject)Instantiate(sEnemyObj);
                        break;
                }
                // Gives the enemy a reference back to this controller.
                enemyObj.GetComponent<Enemy>().SetCtrl(this);
                enemyObj.transform.SetParent(gameUICanvas.transform);

                // Sibling index 1 puts enemies just above the first child of the canvas.
                enemyObj.transform.SetSiblingIndex(1);//character下
                enemyObj.transform.localScale = new Vector3(1, 1, 1);
                Vector3 pos = Vector3.zero;
                enemyObj.GetComponent<RectTransform>().anchoredPosition3D = pos; 
                // Starts fully transparent; ShowEnemy fades each one in, and ResetEnemy sets alpha
                // 1 directly.
                enemyObj.GetComponent<Enemy>().SetAlpha(0f);
                enemys[i] = enemyObj.GetComponent<Enemy>();
                // Enemies with an unknown size code are not added to any list here, so
                // SetEnemyPosition leaves them at the canvas origin.
                switch (gameData.GetEnemySize((EnemySlot)i)) {
                    case 1:
                        sEnemyObjs.Add(enemyObj);
                        break;
                    case 2:
                        mEnemyObjs.Add(enemyObj);
                        break;
                    case 4:
                        lEnemyObjs.Add(enemyObj);
                        break;
                    default:
                        break;
                }
            }
            // Positions are set from the size groups before any sorting.
            SetEnemyPosition(sEnemyObjs, mEnemyObjs, lEnemyObjs);
            // One frame later the tutorial swap runs first, then the array is sorted by x and
            // gameData's list reordered to match, and the leftmost enemy that gameData counts as
            // alive becomes the target.
            CoroutineCommon.CallWaitForOneFrame(() => {
                SetEnemyPositionForTutorial();
                SortEnemys();
                SetTarget(GetAliveEnemyList(true)[0]);
            });
        }

        /// <summary>
        /// Fades enemies in from left to right, 0.5 seconds apart, then waits 0.5 seconds more
        /// before READY. Example: three enemies reach READY after 2 seconds. With no enemies, it
        /// goes to READY at once.
        /// </summary>
        private IEnumerator ShowEnemy()
        {
            if (enemys == null || enemys.Length == 0) {
                GFTLog.E("enemy null || length 0");
                ChangeState(State.READY);
                yield break;
            }
            List<Enemy> enemyList = GetEnemyList(true);
            foreach (Enemy enemy in enemyList) {
                enemy.EnemyFadeIn();
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.5f);
            ChangeState(State.READY);
        }

        /// <summary>
        /// Orders enemies by anchored x, left first. The difference is cut to an int, so enemies
        /// less than 1 unit apart compare as equal; example: x -187.5 against 0 gives -187.
        /// </summary>
        private static int CompareByX(Enemy a, Enemy b)
        {
            return ((int)(a.gameObject.GetComponent<RectTransform>().anchoredPosition3D.x - 
                          b.gameObject.GetComponent<RectTransform>().anchoredPosition3D.x));
        }

        /**
         * 敵の攻撃処理
         */
        private void EnemyAttack()
        {
            // One step per frame of the enemy turn. STANDBY picks the next enemy, ACTION plays its
            // action, SKILL tries its skill, ATTACK plays its attack and IDLE waits for a callback
            // to set the next step; FINISH ends the turn. Callbacks: ActionEnemyCallback leads to
            // SKILL, NotActEnemySkill to ATTACK, DoneEnemySkill and AttackToAllyFinishCallback
            // back to STANDBY.
            switch (animationState) {
                case AnimationState.STANDBY:
                    //アタック対象の敵が残っていなければ終了。
                    if (enemyIndex >= GetAliveEnemyList().Count) {
                        animationState = AnimationState.FINISH;
                    } else {
                        attackEnemy = GetAliveEnemyList()[enemyIndex];
                        enemyIndex++;
                        //死んでいたらスキップ
                        if (gameData.IsEnemyDead(GetEnemySlotFromEnemy(attackEnemy))) {
                            break;
                        }
                        //　動けないスキップ
                        if (gameData.GetPawnData(GetEnemySlotFromEnemy(attackEnemy)).IsExistDebuffState(DeBuffState.PARALYSIS)) {
                            break;
                        }
                        animationState = AnimationState.ACTION;
                    }
                    break;

                case AnimationState.ACTION:
                    StartActionEnemy();
                    animationState = AnimationState.IDLE;
                    break;

                case AnimationState.SKILL:
                    // A sealed enemy skips its skill and goes straight to its attack.
                    if (gameData.GetPawnData(GetEnemySlotFromEnemy(attackEnemy)).IsExistDebuffState(DeBuffState.SEALED)) {
                        animationState = AnimationState.ATTACK;
                        break;
                    }
                    // IDLE is set before StartEnemySkill, because that call may set the next step
                    // itself, for example ATTACK when the enemy has no skill.
                    animationState = AnimationState.IDLE;
                    StartEnemySkill();
                    break;

                case AnimationState.ATTACK:
                    StartAttackToAlly();
                    animationState = AnimationState.IDLE;
                    break;

                case AnimationState.IDLE:
                    break;

                case AnimationState.FINISH:
                    // SwapAllyOrder sets IDLE before its first yield, and StartCoroutine runs up
                    // to that point at once, so Update stops calling this method in the same frame
                    // and FINISH runs once.
                    enemyIndex = 0;
                    ReceiveLog();
                    ConsumeEnemyTurn();
                    StartCoroutine(SwapAllyOrder(true));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ends either the enemy turn (isTurnEnd true, back to READY) or the ally attack (on to
        /// ENEMY_ATTACK, or to the attribute tutorial dialogs the first time in that step). Before
        /// that, each dead character flagged isSwap plays its swap animation and the coroutine
        /// waits 4 seconds for each, while the state is IDLE.
        /// </summary>
        public IEnumerator SwapAllyOrder(bool isTurnEnd)
        {
            ChangeState(State.IDLE);
            foreach (Character chara in characters) {
                if (!chara.IsDead()) {
                    continue;
                }
                if (chara.AllyStatusData.isSwap) {
                    Sprite nextCharaSprite = null;
                    chara.SwapCharacterAnimation();
                    chara.AllyStatusData.isSwap = false;
                    yield return new WaitForSeconds(4f);
                }
            }
            if (isTurnEnd) {
                ChangeState(State.READY);
            } else {
                //互いの攻撃順番管理（味方敵交互で攻撃になってる）
                if (DataManager.IsTutorial && !isFirstAttacked && tutorialState == TutorialState.ATTR_PIECE) {
                    AfterAllyAttackAttrTutorial();
                } else {
                    ChangeState(State.ENEMY_ATTACK);
                }
            }
            // Resets the enemy sub-machine so the next ENEMY_ATTACK begins by picking an enemy.
            animationState = AnimationState.STANDBY;
        }

        /// <summary>
        /// Runs the end of the player's turn: each living character takes this turn's poison damage
        /// and gradual heal from GameMaster and uses up turn effects, living enemies use up theirs,
        /// then gameData counts the turn.
        /// </summary>
        public void ConsumeAllyTurn()
        {
            //スキルのターンを消費させる
            foreach (Character chara in characters) {
                if (chara.IsDead()) {
                    continue;
                }
                int targetSlot = (int)GetAllySlotFromCharacter(chara);
                //毒の状態異常処理
                int poison = gameData.GameMaster.GetAllyPoisonDamage(targetSlot).point;
                chara.HitPoisonDamage(poison);
                //入力前に攻撃するバフ、デバフ
                int gradually = gameData.GameMaster.GetAllyGraduallyHeal(targetSlot).point;
                chara.GraduallyHeal(gradually);
                chara.ConsumeTurnEffect(false, true);
            }
            foreach (Enemy enemy in enemys) {
                if (enemy.IsDead()) {
                    continue;
                }
                enemy.ConsumeTurnEffect(true, false);
            }
            gameData.ConsumeAllyturn();
        }

        /// <summary>
        /// Runs the end of the enemy turn: living characters sync HP and refresh buffs and debuffs;
        /// each living enemy takes poison, shows it as a damage number, syncs HP and refreshes;
        /// then gameData counts the turn.
        /// </summary>
        public void ConsumeEnemyTurn()
        {
            //バフデバフの効果を消費
            foreach (Character chara in characters) {
                if (chara.IsDead()) {
                    continue;
                }
                chara.SyncHP();
                chara.ConsumeTurnEffect(true, false);
                chara.UpdateBuffDebuff(true, true);
            }
            foreach (Enemy enemy in enemys) {
                if (enemy.IsDead()) {
                    continue;
                }
                int targetSlot = (int)GetEnemySlotFromEnemy(enemy);
                int poison = gameData.GameMaster.GetEnemyPoisonDamage(targetSlot).point;
                // Zero poison passes this test, but EnemyDamageCounter shows nothing for 0.
                if (poison >= 0) {
                    enemy.HitPoisonDamage(poison);
                    EnemyDamageCounter(null, enemy, poison, 0,0);
                }
                enemy.SyncHP();
                enemy.ConsumeTurnEffect(false, true);
                enemy.UpdateBuffDebuff(true, true);
            }
            gameData.ConsumeTurn();
        }

        /// <summary>
        /// Clears buffs and debuffs of living characters before gameData moves to the next battle;
        /// dead characters are skipped.
        /// </summary>
        public void GotoNextBattle()
        {
            foreach (Character chara in characters) {
                if (chara.AllyStatusData.IsDead()) {
                    continue;
                }
                chara.ResetBuffDebuff();
            }
            gameData.GotoNextBattle();
        }

        /// <summary>
        /// Records the game over in gameData, then drops the pieces and the game over text; the
        /// text's move ends by calling OnCompleteGameOver.
        /// </summary>
        public void GameOver()
        {
            gameData.GameOver();
            FallOffScreen();
            FallGameOver();
        }

        /// <summary>
        /// Lets other components ask whether input is allowed.
        /// </summary>
        public bool IsOperatable()
        {
            return gameData.IsOperatable();
        }

        /// <summary>
        /// The single entry point for state changes. Asking for the current state does nothing, so
        /// the side effects below run only on a real change. READY enables pieces outside the
        /// tutorial and shows the characters' skill effects; any other state hides them. ACTION
        /// reloads the timer, for example 5 + 2 = 7 seconds.
        /// </summary>
        public void ChangeState(State nextState)
        {
            if (gameData.GetState() == nextState) {
                return;
            }
            gameData.ChangeState(nextState);
            if (nextState.Equals(State.READY)) {
                if (!DataManager.IsTutorial) {
                    ChangeEnable(true);
                }
                ChangeVisibleCharaTapEffect(true);
            } else {
                ChangeVisibleCharaTapEffect(false);
            }
            if (nextState == State.ACTION) {
                operateTime = 5f + gameData.GetAddTime();
                time = operateTime;
            }
        }

        /// <summary>
        /// Shows or hides the skill effect on every character, living or dead.
        /// </summary>
        private void ChangeVisibleCharaTapEffect(bool isVisible)
        {
            foreach (Character chara in characters) {
                chara.VisivleSkillEffect(isVisible);
            }
        }

        /// <summary>
        /// Picks up the piece under the pointer when one is already held; a frozen or inactive
        /// piece cannot be held.
        /// </summary>
        private void OnClickDown()
        {
            Vector3 clickPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            if (holdObj != null) {
                Collider2D Col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(clickPos));
                if (Col != null) {
                    if (Col.gameObject.GetComponent<Piece>() != null) {
                        holdObj = Col.gameObject;
                        if (GameUtil.GetPiece(holdObj).isFreeze||
                            !GameUtil.GetPiece(holdObj).IsActive()) {
                            holdObj = null;
                        } else {
                            // The held piece becomes a miracle candidate when its chain has at
                            // least miracleCount pieces and it is not already a miracle piece.
                            isMiracle = compareChecker.CheckCompare(GameUtil.GetPiece(holdObj)) >= miracleCount;
                            isMiracle = isMiracle && !GameUtil.GetColorIndex(holdObj).Equals(Define.PIECE_MIRACLE);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the pointer: moving onto another piece clears the old selection and holds the
        /// new one (unless frozen or inactive) and checks the miracle rule again; moving off every
        /// piece clears the selection and drops the hold.
        /// </summary>
        private void OnClickDrag()
        {
            if (holdObj == null) {
                OnClickDown();
            }
            Vector3 clickPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Collider2D collider = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(clickPos));
            if (collider != null && collider.gameObject.GetComponent<Piece>() != null) {
                GameObject newHoldObj = collider.gameObject;
                if (!newHoldObj.Equals(holdObj)) {
                    ResetColor();
                    holdObj = newHoldObj;
                    if (GameUtil.GetPiece(holdObj).isFreeze||
                        !GameUtil.GetPiece(holdObj).IsActive()) {
                        holdObj = null;
                    } else {
                        isMiracle = compareChecker.CheckCompare(GameUtil.GetPiece(holdObj)) >= miracleCount;
                        isMiracle = isMiracle && !GameUtil.GetColorIndex(holdObj).Equals(Define.PIECE_MIRACLE);
                    }
                }
            } else {
                ResetColor();
                holdObj = null;
            }
        }

        /// <summary>
        /// A release while holding a piece removes its chain. The first release in READY moves to
        /// ACTION, which starts the countdown. isAnimation blocks new presses until a falling piece
        /// calls OnCompleteMoveCallback.
        /// </summary>
        private void OnClickUp()
        {
            if (holdObj != null) {
                if (gameData.GetState().Equals(State.READY)) {
                    ChangeState(State.ACTION);
                }
                DeletePiece();
                ResetColor();
                holdObj = null;
                isAnimation = true;
                //チュートリアル
                if (DataManager.IsTutorial) {
                    AfterTapTutorial();
                }
            }
        }

        /// <summary>
        /// Builds the new enemies, fades them in a frame later and starts the chosen music;
        /// ShowEnemy ends in READY.
        /// </summary>
        public void GotoNextBattleCallBack()
        {
            SetEnemy();
            CoroutineCommon.CallWaitForOneFrame(()=>{
                StartCoroutine(ShowEnemy());
            });
            SoundManager.FadeinBGM(bgmNum, true);
        }

        /// <summary>
        /// Places enemies by weighted size (small 1, medium 2, large 4) on a row whose spacing unit
        /// is half = 93.75. A total over 4 is logged and nothing moves. A single large enemy goes
        /// to the center. One medium goes to the center, two go to x -187.5 and 187.5. Small
        /// enemies: alone one at 0, with one medium at 281.25; two at -93.75 and 93.75, or -281.25
        /// and 281.25 beside a medium; three at -187.5, 0, 187.5; four at -281.25, -93.75, 93.75,
        /// 281.25.
        /// </summary>
        private void SetEnemyPosition(List<GameObject> sEnemyObjs,
                                      List<GameObject> mEnemyObjs,
                                      List<GameObject> lEnemyObjs)
        {
            int totalCountFlag = sEnemyObjs.Count + mEnemyObjs.Count * 2 + lEnemyObjs.Count * 4;
            if (totalCountFlag > 4) {
                GFTLog.E("SetEnemyPosition Return");
                return;
            }
            if (lEnemyObjs.Count == 1) {
                lEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, LargeEnemyFirstPosY);
                return;
            }
            float half = enemyMaxWidth / 4f;
            switch (mEnemyObjs.Count) {
                case 1:
                    mEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, MediumEnemyFirstPosY);
                    break;
                case 2:
                    mEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-(half + half), MediumEnemyFirstPosY);
                    mEnemyObjs[1].GetComponent<RectTransform>().anchoredPosition = new Vector2((half + half), MediumEnemyFirstPosY);
                    return;
                default:
                    break;
            }
            switch (sEnemyObjs.Count) {
                case 1:
                    if (mEnemyObjs.Count == 1) {
                        half = half * 3f;
                    } else {
                        half = 0;
                    }
                    sEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(half, SmallEnemyFirstPosY);
                    return;
                case 2:
                    if (mEnemyObjs.Count == 1) {
                        half = half * 3f;
                    }
                    sEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-half, SmallEnemyFirstPosY);
                    sEnemyObjs[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(half, SmallEnemyFirstPosY);
                    return;
                case 3:
                    sEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-(half + half), SmallEnemyFirstPosY);
                    sEnemyObjs[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, SmallEnemyFirstPosY);
                    sEnemyObjs[2].GetComponent<RectTransform>().anchoredPosition = new Vector2((half + half), SmallEnemyFirstPosY);
                    return;
                case 4:
                    sEnemyObjs[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(-(half * 3f), SmallEnemyFirstPosY);
                    sEnemyObjs[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(-half, SmallEnemyFirstPosY);
                    sEnemyObjs[2].GetComponent<RectTransform>().anchoredPosition = new Vector2(half, SmallEnemyFirstPosY);
                    sEnemyObjs[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(half * 3f, SmallEnemyFirstPosY);
                    return;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reorders enemys left to right and gives gameData the status data in the same order,
        /// keeping array index and gameData slot the same for every enemy.
        /// </summary>
        private void SortEnemys()
        {
            GFTLog.D("SortEnemys");
            List<Enemy> sortList = new List<Enemy>(enemys);
            sortList.Sort(CompareByX);
            enemys = sortList.ToArray();
            List<PawnStatusData> pawnList = new List<PawnStatusData>();
            foreach (Enemy enemy in enemys) {
                GFTLog.D("SortEnemys name:" + enemy.EnemyStatusData.name);
                pawnList.Add(enemy.EnemyStatusData);
            }
            gameData.ReloadEnemyList(pawnList);
        }

        /// <summary>
        /// In stage 2, battle 2 with exactly three enemies, makes sure the fire enemy is in the
        /// center: the enemy at x 0 counts as center, negative x as left, positive as right. If the
        /// center is not fire, it swaps places with the left enemy when that one is fire, otherwise
        /// with the right one. SortEnemys runs afterwards, so slot order follows the swap.
        /// </summary>
        private void SetEnemyPositionForTutorial()
        {
            if (!DataManager.IsTutorial) {
                GFTLog.D("SetEnemyPositionForTutorial not Tutorial");
                return;
            }
            GFTLog.D("SetEnemyPositionForTutorial");
            foreach (Enemy enemy in enemys) {
                GFTLog.D("enemy.name:" + enemy.EnemyStatusData.name);
                GFTLog.D("enemy.x" + enemy.gameObject.GetComponent<RectTransform>().anchoredPosition3D.x);
            }
            //チュートリアル用処理
            if (DataManager.TutorialNum != Constants.TutorialNum.STAGE_2 ||
                gameData.GetNowBattleCount() != 2) {
                GFTLog.D("SetEnemyPositionForTutorial other battle");
                return;
            }
            if (enemys.Length != 3) {
                GFTLog.D("SetEnemyPositionForTutorial other count");
                return;
            }
            Enemy centerE = null;
            Enemy leftE = null;
            Enemy rightE = null;
            foreach (Enemy enemy in enemys) {
                RectTransform rt = enemy.gameObject.GetComponent<RectTransform>();
                if (rt.anchoredPosition3D.x == 0) {
                    centerE = enemy;
                } else if (rt.anchoredPosition3D.x < 0){
                    leftE = enemy;
                } else {
                    rightE = enemy;
                }
            }
            if (centerE.EnemyStatusData.attr == Attribute.FIRE) {
                GFTLog.D("SetEnemyPositionForTutorial already");
                return;
            }
            RectTransform centerRT = centerE.gameObject.GetComponent<RectTransform>();
            Vector3 centerPos = new Vector3(centerRT.anchoredPosition3D.x, centerRT.anchoredPosition3D.y, centerRT.anchoredPosition3D.z);
            if (leftE.EnemyStatusData.attr == Attribute.FIRE) {
                GFTLog.D("SetEnemyPositionForTutorial Swap Left");
                RectTransform leftRT = leftE.gameObject.GetComponent<RectTransform>();
                centerRT.anchoredPosition3D = new Vector3(leftRT.anchoredPosition3D.x, leftRT.anchoredPosition3D.y, leftRT.anchoredPosition3D.z); 
                leftRT.anchoredPosition3D = new Vector3(centerPos.x, centerPos.y, centerPos.z); 
            } else {
                GFTLog.D("SetEnemyPositionForTutorial Swap Right");
                RectTransform rightRT = rightE.gameObject.GetComponent<RectTransform>();
                centerRT.anchoredPosition3D = new Vector3(rightRT.anchoredPosition3D.x, rightRT.anchoredPosition3D.y, rightRT.anchoredPosition3D.z); 
                rightRT.anchoredPosition3D = new Vector3(centerPos.x, centerPos.y, centerPos.z); 
            }
        }

        /// <summary>
        /// Handles a tap on an enemy: it toggles the target marker on that enemy and clears it on
        /// the others. Tapping the marked enemy again removes the marker and the target goes back
        /// to the leftmost living enemy. In the tutorial, taps are ignored during ATTR_PIECE, and
        /// during ATTR_ENEMY only a fire enemy is accepted.
        /// </summary>
        public void SetTargetMaker(Enemy enemy)
        {
            if (!gameData.IsOperatable()) {
                return;
            }
            if (DataManager.IsTutorial) {
                if (tutorialState == TutorialState.ATTR_PIECE) {
                    return;
                } else if (tutorialState == TutorialState.ATTR_ENEMY) {
                    if (enemy.EnemyStatusData.attr == Attribute.FIRE) {
                        AfterTapTutorial();
                    } else {//属性がないキャラをタップしていなかった場合処理をスキップ
                        return;
                    }
                }
            }
            bool isAlreadyShow = false;
            foreach (Enemy enemyObj in enemys) {
                if (enemyObj.IsDead()) {
                    continue;
                }
                if (enemyObj.Equals(enemy)) {
                    if (enemy.IsShowTargetMaker()) {
                        enemyObj.SetTargetEnemy(false);
                        isAlreadyShow = true;
                    } else {
                        enemyObj.SetTargetEnemy(true);
                    }
                } else {
                    enemyObj.SetTargetEnemy(false);
                }
            }
            if (isAlreadyShow) {
                Enemy e = GetAliveEnemyList()[0];
                gameData.SetTarget(e);
                gameData.SetTargetSlot(GetEnemySlotFromEnemy(e));
            } else {
                gameData.SetTarget(enemy);
                gameData.SetTargetSlot(GetEnemySlotFromEnemy(enemy));
            }
        }

        /// <summary>
        /// Sets the target in gameData as both the enemy and its slot index.
        /// </summary>
        public void SetTarget(Enemy enemy)
        {
                gameData.SetTarget(enemy);
                gameData.SetTargetSlot(GetEnemySlotFromEnemy(enemy));
        }

        /// <summary>
        /// Saves quest progress: a 7x6 snapshot of the board, the round length, both appear arrays,
        /// gold, items and battle type go into a copy of the progression asset, which gameData then
        /// stores. Tutorial, multiplayer and NONE runs are not saved.
        /// </summary>
        private void UpdataPuzzleData()
        {
            if (DataManager.IsTutorial ||
                DataManager.BattleType.Equals(Constants.BattleNum.MULTI) ||
                DataManager.BattleType.Equals(Constants.BattleNum.NONE)) {
                return;
            }
            var progressionPuzzleData = Resources.Load("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;
            // Instantiate makes a copy, so the loaded asset itself is left unchanged.
            var newPuzzleData = GameObject.Instantiate(progressionPuzzleData) as ProgressionPuzzleData;
            PuzzleData puzzleOnlyData = new PuzzleData();
            PieceData[,] updatePieceData = new PieceData[7, 6];
            for (int i = 0; i < 7; i++) {
                for (int j = 0; j < 6; j++) {
                    updatePieceData[i, j] = PieceData.ConvertTo(GameUtil.GetPiece(pieceObjs[i, j]));
                }
            }
            puzzleOnlyData.pieceData = updatePieceData;
            puzzleOnlyData.maxTime = operateTime;
            GFTLog.D("puzzleOnlyData.maxTime" + puzzleOnlyData.maxTime);
            GFTLog.D("operateTime" + operateTime);
            // Cloned so later changes to the live arrays do not alter the saved copy.
            puzzleOnlyData.firstAppear = (int[])apears.Clone();
            puzzleOnlyData.appear = (int[])nowApears.Clone();
            newPuzzleData.acquiredGold = questHeader.MoneyCount;
            newPuzzleData.acquiredItem = questHeader.ItemCount;
            newPuzzleData.battleType = DataManager.BattleType;
            newPuzzleData.puzzleData = puzzleOnlyData;
            gameData.UpdatePuzzleData(newPuzzleData);
        }

        /// <summary>
        /// Rebuilds a saved quest run: board from the saved pieces, allies and enemies from
        /// gameData, gold and items added to the header, battle type and round length restored,
        /// then READY and, a frame later, the music.
        /// </summary>
        public void LoadPuzzleData(ProgressionPuzzleData puzzleData)
        {
            ResetPiece(puzzleData.puzzleData.pieceData);
            ResetAlly();
            ResetEnemy();
            questHeader.AddMoney(puzzleData.acquiredGold);
            questHeader.AddItem(puzzleData.acquiredItem);
            DataManager.BattleType = puzzleData.battleType;
            operateTime = puzzleData.puzzleData.maxTime;
            GFTLog.D("puzzleOnlyData.maxTime" + puzzleData.puzzleData.maxTime);
            GFTLog.D("operateTime" + operateTime);
            ChangeState(State.READY);
            CoroutineCommon.CallWaitForOneFrame(()=>{
                SoundManager.FadeinBGM(bgmNum, true);
            });
        }

        /// <summary>
        /// Same layout as SetPiece, but each piece takes its saved data instead of a random color.
        /// </summary>
        private void ResetPiece(PieceData[,] pieceDatas)
        {
            pieceObjs = new GameObject[7, 12];
            vanishObjs = new GameObject[7, 6];
            for (int i = -3; i < 4; i++) {
                for (int j = 0; j < 6; j++) {
                    float Offset = 0f;
                    if (i % 2 == 0) {
                        Offset = offsetY;
                    }
                    GameObject obj = (GameObject)Instantiate(pieceObj);
                    GameUtil.GetPiece(obj).ReSetPiece(PieceData.ConvertFrom(pieceDatas[i + 3, j], pieceObj.GetComponent<Piece>()));
                    Vector3 pos = new Vector3(differencePosX * i, firstPosY + (differencePosY * j) - Offset, z);
                    obj.transform.position = pos;
                    pieceObjs[i + 3, j] = obj;
                    GameObject vanish = (GameObject)Instantiate(breakObj);
                    vanish.transform.position = pos;
                    vanishObjs[i + 3, j] = vanish;
                }
            }
        }

        /// <summary>
        /// Resets every character's status and counts those with maxHp above 0 as alive, then gives
        /// that count to gameData.
        /// </summary>
        private void ResetAlly()
        {
            int aliveCount = 0;
            foreach (Character chara in characters) {
                chara.ReSetStatus();
                if (chara.AllyStatusData.maxHp > 0) {
                    aliveCount ++;
                }
            }
            GFTLog.D("ResetAlly aliveCount:" + aliveCount);
            gameData.ResetAliveCount(aliveCount);
        }

        /// <summary>
        /// Rebuilds the enemy views and shows the living ones at full alpha straight away; those
        /// that gameData marks dead are deactivated.
        /// </summary>
        private void ResetEnemy()
        {
            SetEnemy();
            foreach (Enemy enemy in enemys) {
                if (GetPawnData(enemy).IsDead()) {
                    enemy.gameObject.SetActive(false);
                } else {
                    enemy.SetAlpha(1f);
                }
            }
        }

        /// <summary>
        /// Resumes a quest after game over: the game over text goes back to its start position,
        /// allies are revived in gameData, a new board replaces the pieces that fell away, music
        /// restarts, and the game returns to READY with the enemy turn machine reset.
        /// </summary>
        private void Continue()
        {
            gameoverText.GetComponent<RectTransform>().anchoredPosition3D = new Vector3( defaultGameOverTextPos.x,
                                                                                         defaultGameOverTextPos.y,
                                                                                         defaultGameOverTextPos.z );

            gameData.ContinueAlly();
            SetPiece();
            ResetAlly();
            SoundManager.StopBGM();
            SoundManager.FadeinBGM(bgmNum, true);
            ChangeState(State.READY);
            animationState = AnimationState.STANDBY;
            enemyIndex = 0;
        }

        /// <summary>
        /// Looks up a character's status by its index in characters, used as the ally slot.
        /// </summary>
        public PawnStatusData GetPawnData(Character character)
        {
            AllySlot slot = GetAllySlotFromCharacter(character);
            return gameData.GetPawnData(slot);
        }

        /// <summary>
        /// Looks up an enemy's status by its index in enemys, used as the enemy slot.
        /// </summary>
        public PawnStatusData GetPawnData(Enemy enemy)
        {
            EnemySlot slot = GetEnemySlotFromEnemy(enemy);
            return gameData.GetPawnData(slot);
        }

        /// <summary>
        /// Clears isAnimation as well as lowering the count, so piece input opens again once an
        /// enemy is counted down.
        /// </summary>
        public void DecreaseAliveEnemyCount()
        {
            isAnimation = false;
            gameData.DecreaseAliveEnemyCount();
        }

        /// <summary>
        /// The character argument is not used; only gameData's count changes.
        /// </summary>
        public void DecreaseAliveAllyCount(Character character)
        {
            GFTLog.D("DecreaseAliveAllyCount");
            gameData.DecreaseAliveAllyCount();
        }

        /// <summary>
        /// Adds time to the input timer through gameData, with an optional number of turns.
        /// </summary>
        public void AddTime(float time, int turn = 0)
        {
            gameData.AddTemporaryTime(time, turn);
        }

        /// <summary>
        /// Plays the timer's extension effect and passes the callback on.
        /// </summary>
        public void StartExtensionTimeEffect(Action callback = null)
        {
            timer.PlayExtensionEffect(callback);
        }

        //状態異常を付加する処理
        public bool IsAddDeBuffToAlly(Character chara, DeBuffStatusData debuffData)
        {
            // Asks gameData whether a debuff applies to this character.
            var data = GetPawnData(chara);
            return gameData.IsAddDeBuffToAlly(data, debuffData);
        }

        /// <summary>
        /// Asks gameData whether a debuff applies to this enemy.
        /// </summary>
        public bool IsAddDebuffToEnemy(Enemy enemy, DeBuffStatusData debuffData)
        {
            var data = GetPawnData(enemy);
            return gameData.IsAddDeBuffToEnemy(data, debuffData);
        }

        /// <summary>
        /// Plays the ally attacks from GameMaster's results in slot order, 0.2 seconds apart. Dead
        /// characters, zero damage and a negative target slot are skipped. posIndex counts hits in
        /// a row on the same enemy to stagger their numbers: allies 0 and 1 hitting enemy 2 get 0
        /// and 1, and ally 2 hitting enemy 0 starts again at 0. If no one attacked, the turn moves
        /// on here; otherwise it moves on after the damage texts finish.
        /// </summary>
        private IEnumerator RunAttackToEnemyOrder()
        {
            List<Enemy> aliveEnemyList = GetAliveEnemyList();
            if (aliveEnemyList.Count == 0) {
                yield break;
            }
            // A missing or dead target is replaced with the leftmost living enemy.
            if (gameData.TargetEnemy == null || gameData.IsTargetEnemyDead()) {
                SetTarget(aliveEnemyList[0]);
            }

            SoundManager.PlaySE(SeNum.BATTLE_ATTACK_PARTY_DAMAGE);
            var isCharaAttack = false;

            int posIndex = 0;
            int beforeTargetNum = -1;
            // Six ally slots are read, so characters must hold at least six entries.
            for (int i = 0; i < 6; i ++) {
                Character character = characters[i];
                if (character.IsDead()) {
                    continue;
                }
                //現在攻撃量
                int damage = gameData.GameMaster.GetToEnemyDamage(i).point;
                if (damage == 0) {
                    continue;
                }
                //攻撃対象
                int targetSlotNum = gameData.GameMaster.GetToEnemyDamage(i).targetSlot;
                if (targetSlotNum < 0) {
                    continue;
                }
                if (beforeTargetNum != targetSlotNum) {
                    posIndex = 0;
                }
                Enemy targetEnemy = enemys[targetSlotNum];
                character.AllyStatusData.damage = damage;
                // 敵体力減らす
                isCharaAttack = true;
                targetEnemy.HitDamage(damage, true);
                EnemyDamageCounter(character, targetEnemy, damage, posIndex, 0);
                yield return new WaitForSeconds(0.2f);
                beforeTargetNum = targetSlotNum;
                posIndex ++;
            }
            // The attack is sent to the server (multiplayer) even when no damage was dealt.
            AfterAllyAttack();
            if (!isCharaAttack) {
                ConsumeAllyTurn();
                StartCoroutine(SwapAllyOrder(false));
                comboTextNum.HideComboText();
            }
        }

        /// <summary>
        /// Blocks piece input; the flag is cleared by DecreaseAliveEnemyCount or
        /// OnCompleteMoveCallback.
        /// </summary>
        public void StartEnemyFadeOut()
        {
            isAnimation = true;
        }

        /// <summary>
        /// Starts the acting enemy's action animation; ActionEnemyCallback sets the next step.
        /// </summary>
        public void StartActionEnemy()
        {
            attackEnemy.EnemyAction();
        }

        /// <summary>
        /// Moves the enemy turn to the skill step.
        /// </summary>
        public void ActionEnemyCallback()
        {
            animationState = AnimationState.SKILL;
        }

        /// <summary>
        /// An enemy without a skill goes on to its attack; otherwise gameData runs the skill, which
        /// leads to NotActEnemySkill or DoneEnemySkill.
        /// </summary>
        public void StartEnemySkill()
        {
            if (attackEnemy.EnemyStatusData.skill == null) {
                animationState = AnimationState.ATTACK;
                return;
            }
            int slotNum = (int)GetEnemySlotFromEnemy(attackEnemy);
            gameData.ActSkill(this, attackEnemy, slotNum);
        }

        /// <summary>
        /// Shows a skill name in the skill window.
        /// </summary>
        public void ShowSkillText(string skillName)
        {
            skillWindow.SetSkillText(skillName);
        }

        /// <summary>
        /// Plays the acting enemy's pre-skill effect and then the callback.
        /// </summary>
        public void StartBeforeSkill(Action callback = null)
        {
            attackEnemy.StartBeforeSkillEffect(callback);
        }

        /// <summary>
        /// The skill did not fire, so the enemy attacks instead.
        /// </summary>
        public void NotActEnemySkill()
        {
            animationState = AnimationState.ATTACK;
        }

        /// <summary>
        /// The skill counts as this enemy's action, so the next enemy is picked.
        /// </summary>
        public void DoneEnemySkill()
        {
            animationState = AnimationState.STANDBY;
        }

        /// <summary>
        /// Starts the acting enemy's attack move; AttackToAllyStartCallback deals the damage.
        /// </summary>
        public void StartAttackToAlly()
        {
            attackEnemy.EnemyAttackMove(true);
        }

        /// <summary>
        /// Deals the enemy's damage to the ally chosen by GameMaster. If that slot holds no
        /// character (Unity's null check also covers destroyed objects), the enemy turn ends. A
        /// positive heal-on-damage value heals the ally 1 second later.
        /// </summary>
        public void AttackToAllyStartCallback()
        {
            SoundManager.PlaySE(SeNum.BATTLE_ATTACK_ENEMY);
            int slotNum = (int)GetEnemySlotFromEnemy(attackEnemy);
            //敵対象決定
            int targetSlotNum = gameData.GameMaster.GetFromEnemyDamage(slotNum).targetSlot;
            Character targetChara = characters[targetSlotNum];
            if (targetChara == null) {
                animationState = AnimationState.FINISH;
                return;
            }
            //敵攻撃
            int damage = gameData.GameMaster.GetFromEnemyDamage(slotNum).point;
            targetChara.HitDamage(damage, true);
            int allySlotNum = (int)GetAllySlotFromCharacter(targetChara);
            int curePoint = gameData.GameMaster.GetAllyRecoveryWhenDamage(allySlotNum).point;
            if (curePoint <= 0) {
                return;
            }
            CoroutineCommon.CallWaitForSeconds(1f, () => {
                targetChara.CureHP(curePoint);
                });
        }

        /// <summary>
        /// Plays the acting enemy's move back.
        /// </summary>
        public void AttackToAllyCallback()
        {
            attackEnemy.EnemyAttackMove(false);
        }

        /// <summary>
        /// The attack is done, so the next enemy is picked.
        /// </summary>
        public void AttackToAllyFinishCallback()
        {
            animationState = AnimationState.STANDBY;
        }

        /// <summary>
        /// Shows a damage number at the enemy's status bar and adds it to damageTextQueue; damage
        /// of 0 or less shows nothing and adds nothing. posIndex % 3 gives an x offset of 0, -0.4
        /// or 0.4 and the delay is posIndex * 0.02 s, so the fourth hit (index 3) returns to offset
        /// 0 with 0.06 s delay. With a character, the number shows the attribute match; without one
        /// (poison) it shows NORMAL.
        /// </summary>
        public void EnemyDamageCounter(Character character, Enemy targetEnemy, int damage, int posIndex, int index = 0)
        {
            if (damage <= 0) {
                return;
            }
            var damageText = Instantiate(damageTextObj) as GameObject;
            // The name carries index so ClearDamageText can find children called damageText0 to
            // damageText3.
            damageText.name = "damageText" + index;
            damageText.transform.SetParent(groupDamageText.transform, false);
            Vector3 enemyPos = targetEnemy.transform.position;
            float offset = 0f;
            float time = posIndex * 0.02f;
            switch(posIndex % 3) {
                case 0:
                    offset = 0;
                    break;
                case 1:
                    offset = -0.4f;
                    break;
                case 2:
                    offset = 0.4f;
                    break;
                default:
                    offset = 0;
                    break;
            }
            damageText.transform.position = targetEnemy.StatusBarObject.transform.position;
            var enemyDamageText = damageText.GetComponent<EnemyDamageText>();
            AttrbuteAffinity attr = AttrbuteAffinity.NORMAL;
            if (character != null) {
                attr = GetAttrAffinity(character, targetEnemy);
            }
            enemyDamageText.ShowDamageText(this, damage, offset, time, index, attr);
            damageTextQueue.Enqueue(damageText);
        }

        /// <summary>
        /// Same layout rules as EnemyDamageCounter but shows a heal number; values of 0 or less
        /// show nothing.
        /// </summary>
        public void EnemyHealCounter(Enemy targetEnemy, int heal, int posIndex, int index = 0)
        {
            if (heal <= 0) {
                return;
            }
            var damageText = Instantiate(damageTextObj) as GameObject;
            damageText.name = "damageText" + index;
            damageText.transform.SetParent(groupDamageText.transform, false);
            Vector3 enemyPos = targetEnemy.transform.position;
            float offset = 0f;
            float time = posIndex * 0.02f;
            switch(posIndex % 3) {
                case 0:
                    offset = 0;
                    break;
                case 1:
                    offset = -0.4f;
                    break;
                case 2:
                    offset = 0.4f;
                    break;
                default:
                    offset = 0;
                    break;
            }
            damageText.transform.position = targetEnemy.StatusBarObject.transform.position;
            var enemyDamageText = damageText.GetComponent<EnemyDamageText>();
            enemyDamageText.ShowHealText(this, heal, offset, time, 0);
            damageTextQueue.Enqueue(damageText);
        }

        /// <summary>
        /// Gets the attribute match of a character against an enemy by their slot indexes.
        /// </summary>
        private AttrbuteAffinity GetAttrAffinity(Character character, Enemy enemy)
        {
            return gameData.GetAttrAffinity(GetAllySlotFromCharacter(character), GetEnemySlotFromEnemy(enemy));
        }

        /// <summary>
        /// Removes one finished text from the queue; when the last one is gone, KeepShowDamage
        /// moves the turn on.
        /// </summary>
        public void OnCompleteDamageCallback()
        {
            damageTextQueue.Dequeue();
            gameData.ResetDamage();
            comboTextNum.HideComboText();
            if (damageTextQueue.Count == 0) {
                GFTLog.D("PUZZLE OnCompleteDamageCallback Start KeepShowDamage");
                StartCoroutine("KeepShowDamage");
            }
        }

        /// <summary>
        /// Waits 1 second, clears all damage texts, then waits until isAnimation is false before
        /// acting on the state. After an ally attack it ends the ally turn and goes on to the swap
        /// step; after a skill it returns to READY. States not listed go to READY; the listed
        /// others stay as they are.
        /// </summary>
        private IEnumerator KeepShowDamage()
        {
            yield return new WaitForSeconds(1f);
            ClearDamageText();
            while (isAnimation) {
                yield return null;
            }
            switch (gameData.GetState()) {
                case State.READY:
                    break;
                case State.ACTION:
                    break;
                case State.STANDBY:
                    break;
                case State.IDLE:
                    break;
                case State.SKILL:
                    ChangeState(State.READY);
                    break;
                case State.PLAYER_ATTACK:
                        ConsumeAllyTurn();
                        StartCoroutine(SwapAllyOrder(false));
                    break;
                case State.ENEMY_ATTACK:
                    break;
                case State.CLEAR:
                    break;
                case State.GAMEOVER:
                    break;
                default:
                    ChangeState(State.READY);
                    break;
            }
        }

        /// <summary>
        /// Destroys the damageText0 to damageText3 children under each character and enemy, then
        /// every child of groupDamageText.
        /// </summary>
        private void ClearDamageText()
        {
            foreach (Character chara in characters) {
                for (int i = 0; i < 4; i ++) {
                    if (chara.transform.FindChild("damageText" + i) != null) {
                        GameObject Dmg = chara.transform.FindChild("damageText" + i).gameObject;
                        Destroy(Dmg);
                    }
                }
            }
            foreach (Enemy enemy in enemys) {
                if (enemy == null) {
                    continue;
                }
                for (int i = 0; i < 4; i ++) {
                    if (enemy.transform.FindChild("damageText" + i) != null) {
                        GameObject Dmg = enemy.transform.FindChild("damageText" + i).gameObject;
                        Destroy(Dmg);
                    }
                }
            }
            foreach (Transform i in groupDamageText.transform) {
                Destroy(i.gameObject);
            }
        }

        /// <summary>
        /// Adds skill damage to gameData's totals.
        /// </summary>
        public void AddSkillDamage(int skillDamage)
        {
            gameData.AddSkillDamage(skillDamage);
        }

        /// <summary>
        /// Adds defence damage to gameData's totals.
        /// </summary>
        public void AddDefenceDamage(int defenceDamage)
        {
            gameData.AddDefenceDamage(defenceDamage);
        }

        //pukorinとの通信
        private void AfterAllyAttack()
        {
            // Restarts the 30-second poll interval; in multiplayer, sends the attack and, on
            // reply, adds the received damage and checks whether the encounter was won or fled.
            logIntervalTime = 30f;
            if (!multiCanvas.enabled) {
                return;
            }
            gameData.DoGameAttackProcedures(this, new DoneRequest((Message m) => {
                    int atackResult = 0;
                    if (DataManager.MultiplayAttackResponse.result.damage != null) {
                        atackResult = (int)DataManager.MultiplayAttackResponse.result.damage;
                    }
                    gameData.AddReceivedDamage();

                    CheckGameFromEncounter();
                    return;
                }));
        }

        //pukorinから取得.
        private void ReceiveLog()
        {
            // Restarts the poll interval and, in multiplayer, asks the server for new log entries;
            // the reply callback does nothing here.
            logIntervalTime = 30f;
            if (!multiCanvas.enabled) {
                return;
            }
            gameData.DoGameReceiveProcedures(this, new DoneRequest((Message m) => {
                    return;
                }));
        }

        /// <summary>
        /// Reads the log from newest to oldest; the first "subjugation" clears the battle and the
        /// first "escape" ends it in game over, ignoring any older entries.
        /// </summary>
        private void CheckGameFromLog()
        {
            List<Battlelog_TableJson> list = new List<Battlelog_TableJson>(DataManager.BattleLog);
            list.Reverse();
            for (int i = 0; i < list.Count; i ++) {
                switch (list[i].data.log_type) {
                    case "subjugation":
                        ChangeState(State.CLEAR);
                        return;
                    case "escape":
                        ChangeState(State.GAMEOVER);
                        return;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shows new log entries from other players, 0.5 seconds apart. At most the last three are
        /// shown: with LogIndex 2 and 10 entries, it starts at 7. Entries by the current user are
        /// skipped, and LogIndex is set to the log length at the end.
        /// </summary>
        private IEnumerator ShowLog()
        {
            List<Battlelog_TableJson> battleLog = new List<Battlelog_TableJson>(DataManager.BattleLog);
            //追加分のみ出力
            if (gameData.LogIndex < battleLog.Count - 3) {
                gameData.LogIndex = battleLog.Count - 3;
            }
            // The enemy name for escape entries comes from the lookup response, not from the log
            // entry.
            string enemyName = DataManager.MultiplayLookupResponse.result.pawn.data.name;
            for (int i = gameData.LogIndex; i < battleLog.Count; i++) {
                if (DataManager.user_id.Equals(battleLog[i].data.user_id)) {
                    continue;
                }
                switch (battleLog[i].data.log_type) {
                    case "encounter":
                        multiLogWindow.SetEncountLog(battleLog[i].data.name);
                        break;
                    case "join":
                        multiLogWindow.SetJoinLog(battleLog[i].data.name);
                        break;
                    case "attack":
                        if (battleLog[i].data.damage != null && battleLog[i].data.damage > 0) {
                            multiLogWindow.SetDamageLog(battleLog[i].data.name, (int)battleLog[i].data.damage);
                        }
                        break;
                    case "subjugation":
                        multiLogWindow.SetSubjugationLog(battleLog[i].data.name);
                        break;
                    case "escape":
                        multiLogWindow.SetEscapeLog(enemyName);
                        break;
                    default:
                        break;
                }
                yield return new WaitForSeconds(0.5f);
            }
            gameData.LogIndex = battleLog.Count;
        }

        /// <summary>
        /// Runs once per encounter event: the flag is cleared, "win" clears the battle and kills
        /// the enemy in gameData, "escape" is a game over, and other values change nothing.
        /// </summary>
        private void CheckGameFromEncounter()
        {
            if (!DataManager.IsEncounterEvent) {
                return;
            }
            DataManager.IsEncounterEvent = false;
            Encounter_TableJson encounter = DataManager.Encounter;
            switch (encounter.data.status.subduing) {
                case "win":
                    ChangeState(State.CLEAR);
                    gameData.EnemyKill();
                    break;
                case "escape":
                    ChangeState(State.GAMEOVER);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Starts an ally skill when input is allowed: in the tutorial's skill step it first
        /// finishes the tap step, then moves to SKILL and plays the start animation;
        /// OnCompleteStartSkillAnimation runs the skill.
        /// </summary>
        public void ActSkill(Character character)
        {
            if (!gameData.IsOperatable()) {
                return;
            }
            if (DataManager.IsTutorial && tutorialState == TutorialState.SKILL) {
                AfterTapTutorial();
            }
            ChangeState(State.SKILL);
            //スキル演出開始
            actSkillCharacter = character;
            skillStartAnim.StartSkill(GetPawnData(character));
        }

        /// <summary>
        /// Runs the skill for the character picked in ActSkill; returns when none was picked.
        /// </summary>
        public void OnCompleteStartSkillAnimation()
        {
            if (actSkillCharacter == null) {
                return;
            }
            AllySlot slot = GetAllySlotFromCharacter(actSkillCharacter);
            actSkillAllySlot = slot;
            gameData.ActSkill(this, actSkillCharacter);
        }

        /// <summary>
        /// Opens the skill detail window under SETTING; not available in the tutorial or while
        /// input is blocked.
        /// </summary>
        public void ShowSkillDetail(PawnStatusData statusData)
        {
            if (!gameData.IsOperatable()) {
                return;
            }
            if (DataManager.IsTutorial) {
                return;
            }
            ChangeState(State.SETTING);
            skillDetailWindow.Show(statusData);
        }

        /// <summary>
        /// Hides the window only while in SETTING.
        /// </summary>
        public void HideSkillDetail()
        {
            if (gameData.GetState() != State.SETTING) {
                return;
            }
            skillDetailWindow.Hide();
        }

        /// <summary>
        /// Returns to READY after the detail window closes; ChangeState enables pieces only outside
        /// the tutorial, and this call also enables them whenever a tutorial number is set.
        /// </summary>
        public void OnCompleteHideSkillDetail()
        {
            ChangeState(State.READY);
            if (DataManager.TutorialNum != Constants.TutorialNum.NONE) {
                ChangeEnable(true);
            }
        }

        /// <summary>
        /// Collects board pieces of one color that are not frozen; for FREEZE it collects the
        /// frozen pieces of any color.
        /// </summary>
        public List<Piece> ComparePieceAttr(PieceColor pieceColor)
        {
            List<Piece> Collect = new List<Piece>();
            for (int i = 0; i < 7; i++) {
                for (int j = 0; j < 6; j++) {
                    Piece piece = GameUtil.GetPiece(pieceObjs[i, j]);
                    if (pieceColor.Equals(PieceColor.FREEZE)) {
                        if (piece.isFreeze) {
                            Collect.Add(piece);
                        }
                    } else {
                        if (piece.colorIndex.Equals((int)pieceColor)  && !piece.isFreeze) {
                            Collect.Add(piece);
                        }
                    }
                }
            }
            return Collect;
        }

        /// <summary>
        /// After a skill, refreshes buffs and debuffs on all living units and returns to READY when
        /// no damage text is left; otherwise KeepShowDamage does it once the queue empties.
        /// </summary>
        public void DoneSkill()
        {
            foreach (Character chara in characters) {
                if (chara.IsDead()) {
                    continue;
                }
                chara.UpdateBuffDebuff(true, true);
            }
            foreach (Enemy enemy in enemys) {
                if (enemy.IsDead()) {
                    continue;
                }
                enemy.UpdateBuffDebuff(true, true);
            }
            if (damageTextQueue.Count == 0) {
                ChangeState(State.READY);
            }
            //演出が残っている時はdamageTextQueueが0になった時READYに戻る
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching characters.
        /// </summary>
        public List<Character> GetCharaList()
        {
            return new List<Character>(characters);
        }

        /// <summary>
        /// Living characters in slot order.
        /// </summary>
        public List<Character> GetAliveAllyList()
        {
            List<Character> list = new List<Character>();
            foreach (Character chara in characters) {
                if (!chara.IsDead()) {
                    list.Add(chara);
                }
            }
            return list;
        }

        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so each living character can be
        /// picked.
        /// </summary>
        public Character GetAliveAllyRandom()
        {
            List<Character> list = GetAliveAllyList();
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Picks count different living characters; when fewer are alive than asked, all of them
        /// are returned. Example: count 2 with four alive gives two distinct ones.
        /// </summary>
        public List<Character> GetAliveAllyRandomList(int count)
        {
            int i = 0;
            List<Character> list = new List<Character>();
            if (GetAliveAllyList().Count < count) {
                return GetAliveAllyList();
            }
            while (i < count) {
                list.Add(GetNotOverlapAllyRandom(list));
                i ++;
            }
            return list;
        }

        /// <summary>
        /// Picks a random living character not already in charaList.
        /// </summary>
        public Character GetNotOverlapAllyRandom(List<Character> charaList)
        {
            List<Character> charas = GetAliveAllyList();
            List<Character> list = new List<Character>();
            foreach (Character chara in charas) {
                if (!charaList.Contains(chara)) {
                    list.Add(chara);
                }
            }
            return list[UnityEngine.Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Copy of the enemy array, sorted left to right when asked.
        /// </summary>
        public List<Enemy> GetEnemyList(bool isSort = false)
        {
            List<Enemy> list = new List<Enemy>(enemys);
            if (isSort) {
                list.Sort(CompareByX);
            }
            return list;
        }

        /// <summary>
        /// Living enemies sorted left to right. With isInit the death test comes from gameData, for
        /// use while views are still being built; otherwise it comes from each enemy view.
        /// </summary>
        public List<Enemy> GetAliveEnemyList(bool isInit = false)
        {
            List<Enemy> aliveEnemyList = new List<Enemy>();
            foreach (Enemy enemy in enemys) {
                if (isInit) {
                    if (!gameData.IsEnemyDead(GetEnemySlotFromEnemy(enemy))) {
                        aliveEnemyList.Add(enemy);
                    }
                } else {
                    if (!enemy.IsDead()) {
                        aliveEnemyList.Add(enemy);
                    }
                }
            }
            aliveEnemyList.Sort(CompareByX);
            return aliveEnemyList;
        }

        /// <summary>
        /// The slot is the character's index in characters; NONE if it is not there.
        /// </summary>
        private AllySlot GetAllySlotFromCharacter(Character character)
        {
            for (int i = 0; i < characters.Length; i ++) {
                if (character.Equals(characters[i])) {
                    return (AllySlot)i;
                }
            }
            return AllySlot.NONE;
        }

        /// <summary>
        /// The slot is the enemy's index in enemys; NONE if it is not there.
        /// </summary>
        private EnemySlot GetEnemySlotFromEnemy(Enemy enemy)
        {
            for (int i = 0; i < enemys.Length; i ++) {
                if (enemy.Equals(enemys[i])) {
                    return (EnemySlot)i;
                }
            }
            return EnemySlot.NONE;
        }

        /// <summary>
        /// True only when every character is dead; false when there are none.
        /// </summary>
        private bool IsAllyAllDead()
        {
            if (characters == null) {
                return false;
            }
            foreach (Character ally in characters) {
                if (!ally.IsDead()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when every enemy view is dead; false when there are none.
        /// </summary>
        private bool IsEnemyAllDead()
        {
            if (enemys == null) {
                return false;
            }
            foreach (Enemy enemy in enemys) {
                if (!enemy.IsDead()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Removes the marked chain and refills the board. The first pass thaws frozen neighbours,
        /// applies bomb damage, counts each piece in gameData and plays its break effect; it
        /// destroys each piece, except the held piece of a miracle-sized chain, which becomes a
        /// miracle piece unless it is a bomb or jamming piece. The second pass clears the marks and
        /// empties those cells. Then the combo is counted, a sound chosen and the columns refilled
        /// and dropped.
        /// </summary>
        private void DeletePiece()
        {
            // Read before removal, since the held piece may change color during the first pass.
            bool isMiraclePiece = GameUtil.GetColorIndex(holdObj).Equals(Define.PIECE_MIRACLE);
            Piece piece;
            //調べる.
            for (int i = 0; i < 7; i++) {
                for (int j = 0; j < 6; j++) {
                    piece = GameUtil.GetPiece(pieceObjs[i, j]);
                    if (piece.isDelete) {
                        UnFreezeCheck(i, j);
                        if (piece.bombDamage > 0) {
                            //爆弾そのものの消失は触る時だけ起こるのでcontroller側でダメージ処理
                            VanishBomb(piece.bombDamage);
                        }
                        gameData.AddVanishPiece(piece);
                        // The effect uses the piece's color before any change.
                        vanishObjs[i, j].GetComponent<BreakPiece>().PlayAnime(GameUtil.GetColorIndex(pieceObjs[i, j]));
                        if (isMiracle && pieceObjs[i, j].Equals(holdObj) &&
                        !IsDebufPiece(piece)) {
                                piece.ChangeColor(Define.PIECE_MIRACLE, false);
                        } else {
                            Destroy(pieceObjs[i, j]);
                        }
                    }
                }
            }
            //配列から消去.
            for (int i = 0; i < 7; i++) {
                for (int j = 0; j < 6; j++) {
                    piece = GameUtil.GetPiece(pieceObjs[i, j]);
                    if (piece.isDelete) {
                        piece.isDelete = false;
                        if (isMiracle && pieceObjs[i, j].Equals(holdObj) &&
                            !IsDebufPiece(piece)) {
                            isMiracle = false;
                        } else {
                            pieceObjs[i, j] = null;
                        }
                    }
                }
            }
            // Makes sure the miracle flag does not carry over when no piece was converted.
            if (isMiracle) {
                isMiracle = false;
            }

            gameData.LiquidationVanishPiece();
            comboTextNum.SetComboCount(gameData.ComboCounter);
            if (isMiraclePiece) {
                SoundManager.PlaySE(SeNum.BATTLE_VANISH_MIRACLE);
            } else {
                // Combo 0, 1 and 2 have their own sounds; 3 and up share the last one.
                switch (gameData.ComboCounter) {
                    case 0:
                        SoundManager.PlaySE(SeNum.BATTLE_VANISH_NORMAL);
                        break;
                    case 1:
                        SoundManager.PlaySE(SeNum.BATTLE_VANISH_1COMBO);
                        break;
                    case 2:
                        SoundManager.PlaySE(SeNum.BATTLE_VANISH_2COMBO);
                        break;
                    default:
                        SoundManager.PlaySE(SeNum.BATTLE_VANISH_3COMBO);
                        break;
                }
            }
            ReCreatePiece();
            FallPiece();
        }

        /// <summary>
        /// Thaws frozen pieces in the up to six cells next to (i, j). Array columns with i % 2 == 1
        /// sit half a row lower, so their side neighbours are rows j - 1 and j; other columns use
        /// rows j and j + 1. Example: (3, 2) checks (3, 1), (3, 3), (2, 1), (2, 2), (4, 1), (4, 2).
        /// </summary>
        private void UnFreezeCheck(int i, int j)
        {
            int z = i % 2; //0 or 1;
            //同列の場合
            int tempI = i;
            int tempJ;
            Piece piece;
            if (j - 1 > -1) {
                tempJ = j - 1;
                piece = GameUtil.GetPiece(pieceObjs[tempI, tempJ]);
                if (piece.isFreeze) {
                    piece.UnFreeze(vanishObjs[tempI, tempJ]);
                }
            }
            if (j + 1 < 6) {
                tempJ = j + 1;
                piece = GameUtil.GetPiece(pieceObjs[tempI, tempJ]);
                if (piece.isFreeze) {
                    piece.UnFreeze(vanishObjs[tempI, tempJ]);
                }
            }

            if (i - 1 > -1) {
                tempI = i - 1;
                if (j - z > -1) {
                    tempJ = j - z;
                    piece = GameUtil.GetPiece(pieceObjs[tempI, tempJ]);
                    if (piece.isFreeze) {
                        piece.UnFreeze(vanishObjs[tempI, tempJ]);
                    }
                }
                if (j - z + 1 < 6) {
                    tempJ = j - z + 1;
                    piece = GameUtil.GetPiece(pieceObjs[tempI, tempJ]);
                    if (piece.isFreeze) {
                        piece.UnFreeze(vanishObjs[tempI, tempJ]);
                    }
                }
            }
            if (i + 1 < 7) {
                tempI = i + 1;
                if (j - z > -1) {
                    tempJ = j - z;
                    piece = GameUtil.GetPiece(pieceObjs[tempI, tempJ]);
                    if (piece.isFreeze) {
                        piece.UnFreeze(vanishObjs[tempI, tempJ]);
                    }
                }
                if(j - z + 1 < 6) {
                    tempJ = j - z + 1;
                    piece = GameUtil.GetPiece(pieceObjs[tempI, tempJ]);
                    if (piece.isFreeze) {
                        piece.UnFreeze(vanishObjs[tempI, tempJ]);
                    }
                }
            }
        }

        /// <summary>
        /// Passes the bomb damage to every character slot, living or not; how the damage applies is
        /// left to Character.
        /// </summary>
        public void VanishBomb(int damage)
        {
            for (int i = 0; i < characters.Length; i ++) {
                characters[i].HitBombDamage(damage);
            }
        }

        /// <summary>
        /// Bomb and jamming pieces count as debuff pieces and cannot become miracle pieces.
        /// </summary>
        private bool IsDebufPiece(Piece piece)
        {
            if (piece.colorIndex.Equals(Define.PIECE_BOMB)) {
                return true;
            }
            if (piece.colorIndex.Equals(Define.PIECE_JAMMING)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts the empty cells in each column and makes that many new pieces above the board, in
        /// rows 6 and up. Example: two empty cells in column i = 1 put pieces at y -2.57 + 0.81 * 6
        /// and -2.57 + 0.81 * 7 in rows 6 and 7. Colors come from apears.
        /// </summary>
        private void ReCreatePiece()
        {
            //落ちた（消えた）数だけ生成.
            for (int i = -3; i < 4; i++) {
                int eraseCount = 0;
                float Offset = 0f;
                if (i % 2 == 0) {
                    Offset = offsetY;
                }
                //何列目に レコードに削除が存在しているかを探す.
                for (int j = 0; j < 6; j ++) {
                    if (pieceObjs[i + 3, j] == null) {
                        eraseCount ++;
                    }
                }
                for (int k = 0; k < eraseCount; k ++) {
                    GameObject obj = (GameObject)Instantiate(pieceObj);
                    Vector3 pos = new Vector3(differencePosX * i, firstPosY + (differencePosY * (6 + k)) - Offset, z);
                    obj.transform.position = pos;
                    // The row here is only a start value; FallPiece sets the final place when the
                    // piece moves.
                    GameUtil.GetPiece(obj).place = new Piece.PlaceIndex(i + 3, k);
                    GameUtil.GetPiece(obj).colorIndex = GameUtil.GetColorFromApearList(apears);
                    pieceObjs[i + 3, k + 6] = obj;
                }
            }
        }

        /// <summary>
        /// Closes the gaps in each column: key tracks the top and eraseNumUnder the bottom of the
        /// first run of empty cells, and the first piece above that run moves down by its length,
        /// after which the scan of the column starts again. Example: rows 1 and 2 empty with a
        /// piece at row 3 gives 2, so that piece moves 1.62 down to row 1. Each move is a 0.05 s
        /// iTween after 0.05 s that ends by calling OnCompleteMoveCallback.
        /// </summary>
        private void FallPiece()
        {
            for (int i = 0; i < 7; i++) {
                int key = -1; //一番下.
                int eraseNumUnder = 0;
                for (int j = 0; j < 12; j++) {
                    if (pieceObjs[i, j] == null) {
                        if (eraseNumUnder > key) {
                            eraseNumUnder = j;
                        }
                        key = j;
                    }
                    if (key != -1 && pieceObjs[i, j] != null) {
                        int eraseNum = key - eraseNumUnder + 1;
                        GameObject obj = pieceObjs[i, j].gameObject;
                        //移動.
                        Vector3 nowPos = obj.transform.position;
                        Vector3 movePos = new Vector3(nowPos.x, nowPos.y - (differencePosY * eraseNum), z);
                        Hashtable ht = new Hashtable();
                        ht.Add(Constants.ITWEEN_PARAM_POSITION, movePos);
                        ht.Add(Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInOutCubic);
                        ht.Add(Constants.ITWEEN_PARAM_TIME, 0.05f);
                        ht.Add(Constants.ITWEEN_PARAM_DELAY, 0.05f);
                        ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteMoveCallback");
                        ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject);
                        iTween.MoveTo(obj, ht);
                        GameUtil.GetPiece(obj).place = new Piece.PlaceIndex(i, j - eraseNum);
                        pieceObjs[i, j - eraseNum] = obj;
                        //前の値を空に.
                        pieceObjs[i, j] = null;
                        j = 0;
                        key = -1;
                        eraseNumUnder = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Gives other components the live board array, not a copy.
        /// </summary>
        public GameObject[,] GetPieceObjs()
        {
            return pieceObjs;
        }

        /// <summary>
        /// Shows the selection highlight on marked pieces and removes it from the rest.
        /// </summary>
        private void ChangeColor()
        {
            for (int i = 0; i < 7; i ++) {
                for (int j = 0; j < 6; j ++) {
                    if (pieceObjs[i, j] != null) {
                        Piece piece = GameUtil.GetPiece(pieceObjs[i, j]);
                        if (piece.isDelete) {
                            piece.ChangeSelect(true);
                        } else {
                            piece.ChangeSelect(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides one piece's selection highlight from its delete mark.
        /// </summary>
        public void ChangePieceColor(Piece piece)
        {
            if (piece.isDelete) {
                piece.ChangeSelect(true);
            } else {
                piece.ChangeSelect(false);
            }
        }

        //full search
        private void ResetColor() {
            // Clears the delete mark, delete index and highlight on every marked board piece.
            for (int i = 0; i < 7; i ++) {
                for (int j = 0; j < 6; j ++) {
                    Piece piece = GameUtil.GetPiece(pieceObjs[i, j]);
                    if (pieceObjs[i, j] != null &&
                        piece.isDelete) {
                        piece.isDelete = false;
                        piece.deleteIndex = 0;
                        piece.ChangeSelect(false);
                    }
                }
            }
        }

        /// <summary>
        /// Turns input on or off for every piece on the board; empty cells are skipped.
        /// </summary>
        private void ChangeEnable(bool isEnable)
        {
            for (int i = 0; i < 7; i ++) {
                for (int j = 0; j < 6; j ++) {
                    if (pieceObjs[i, j] != null) {
                        Piece piece = GameUtil.GetPiece(pieceObjs[i, j]);
                        piece.ChangeEnable(isEnable);
                    }
                }
            }
        }

        /// <summary>
        /// Game over effect: music fades, pieces turn translucent and fall to y near -10 over 1
        /// second each, and each is destroyed when it lands. The counter goes up once per piece and
        /// once more per column, so piece (i, j) starts after 0.03 * (7 * i + j) s; the last one,
        /// (6, 5), starts after 1.41 s.
        /// </summary>
        private void FallOffScreen()
        {
            SoundManager.FadeoutBGM();
            SoundManager.PlaySE(SeNum.QUEST_GAMEOVER);
            int count = 0;
            for (int i = 0; i < 7; i ++) {
                for (int j = 0; j < 6; j ++) {
                    float offset = 0f;
                    if (i % 2 == 0) {
                        offset = offsetY;
                    }
                    GameObject obj = pieceObjs[i, j].gameObject;
                    GameUtil.GetPiece(obj).Translucent();
                    Vector3 nowPos = obj.transform.position;
                    Vector3 movePos = new Vector3(nowPos.x, -10f + (differencePosY * j) + offset, z);
                    Hashtable ht = new Hashtable();
                    ht.Add(Constants.ITWEEN_PARAM_POSITION, movePos);
                    ht.Add(Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear);
                    ht.Add(Constants.ITWEEN_PARAM_TIME, 1f);
                    ht.Add(Constants.ITWEEN_PARAM_DELAY, delay * count);
                    ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFallOffPiece");
                    ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj);
                    ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject);
                    iTween.MoveTo(obj, ht);
                    count ++;
                } count ++;
            }
        }

        /// <summary>
        /// iTween completion target for each falling piece.
        /// </summary>
        private void OnCompleteFallOffPiece(GameObject obj)
        {
            Destroy(obj);
        }

        /// <summary>
        /// Drops the game over text by 60% of the screen height over 3 seconds after a 1-second
        /// delay, then calls OnCompleteGameOver.
        /// </summary>
        private void FallGameOver()
        {
            float fallMoveDistance = Screen.height * 0.6f;
            Vector3 nowPos = gameoverText.transform.position;
            Vector3 movePos = new Vector3(nowPos.x, nowPos.y - fallMoveDistance, nowPos.z);
            var easeType = StansAssets.Animation.iTween.EaseType.easeInOutCubic;
            iTween.MoveTo(gameoverText, iTween.Hash(
                                                Constants.ITWEEN_PARAM_POSITION, movePos,
                                                Constants.ITWEEN_PARAM_EASE_TYPE, easeType,
                                                Constants.ITWEEN_PARAM_TIME, 3f,
                                                Constants.ITWEEN_PARAM_DELAY, 1f,
                                                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteGameOver",
                                                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                                              )
                          );
        }

        /// <summary>
        /// Offers a paid continue with the run's progress shown. Giving up asks for confirmation
        /// and, if confirmed, closes the dialog and leaves the scene; continuing goes to DoContinue
        /// with this dialog so it can close it.
        /// </summary>
        private void ShowConfirmContinueDialog()
        {
            ModalConfirmContinue comfirmContinue = null;
            comfirmContinue = ModalConfirmContinue.Show(DataManager.SelectQuestData.data.name,
            new ModalConfirmContinueOptions() 
            {
                useAutoClose = false,
                battleTotalCount = gameData.TotalBattleCount,
                battleCurrentCount = gameData.GetNowBattleCount(),
                goldCount = questHeader.MoneyCount,
                itemCount = questHeader.ItemCount,
                crystalCount = DataManager.UserLookupResponse.CrystalCount,
                negativeButtonDelegate = () => {
                    ModalCommon.ShowConfirmQuestGiveup (new ModalCommonOptions () {
                            negativeButtonDelegate = () => {
                        },
                            positiveButtonDelegate = () => {
                            if (comfirmContinue != null) {
                            comfirmContinue.CloseTransition (() => {
                                GFTLog.D("ShowConfirmContinueDialog GiveUp");
                                ChangeSceneFromGameOver ();
                            });
                        }
                        }
                    });
                },
                positiveButtonDelegate = () => {
                GFTLog.D("ShowConfirmContinueDialog Continue");
                DoContinue(comfirmContinue);
            }
            }
            );
        }

        /// <summary>
        /// With no crystals, shows a notice whose positive button opens the crystal shop. Otherwise
        /// it sends the continue request with the quest key and battle count; on success it closes
        /// the dialog, takes one crystal off the local count (free crystals before purchased ones)
        /// and calls Continue. An error reply leaves everything as it is.
        /// </summary>
        private void DoContinue(ModalConfirmContinue comfirmContinue)
        {
            if (DataManager.UserLookupResponse.CrystalCount < 1) {
                ModalCommon modal = null;
                modal = ModalCommon.ShowUnderCrystal (
                                    new ModalCommonOptions () {
                                            useAutoClose = false,
                                                negativeButtonDelegate = () => {
                                            if (modal != null) {
                                                modal.CloseTransition (() => {
                                                    //何もしない
                                                });
                                            }
                                        },
                                            positiveButtonDelegate = () => {
                                            if (modal != null) {
                                                modal.CloseTransition (() => {
                                                    ShowCrystalShopDialog ();
                                                });
                                            }
                                        }
                                    });
            } else {
                GFTLog.D ("Crystal OK");
                new Procedures (this).DorrotoGiftQuestContinueRequest (new DoneRequest ((Message m) => {
                    //処理エラーだった時(crystalの数が足りない等)
                    if (m.IsShowDialog) {
                        return;
                    }
                    //正常処理
                    if (comfirmContinue != null) {
                        comfirmContinue.CloseTransition (() => {
                            //エラー処理のためにresponce.resultは直接触っている
                            if (DataManager.UserLookupResponse.FreeCrystalCount > 0) {
                                int? crystalFree = DataManager.UserLookupResponse.result.data.crystal_free;
                                if (crystalFree != null)
                                    DataManager.UserLookupResponse.result.data.crystal_free = crystalFree - 1;
                            } else {
                                int? crystalPurchased = DataManager.UserLookupResponse.result.data.crystal_purchased;
                                if (crystalPurchased != null) {
                                    DataManager.UserLookupResponse.result.data.crystal_purchased = crystalPurchased - 1;
                                }
                            }
                            Continue ();
                        });
                    }
            }), DataManager.QuestKey, gameData.GetNowBattleCount());
            }
        }

        /// <summary>
        /// Requests the crystal product list and opens the shop when the reply has no error dialog.
        /// </summary>
        private void ShowCrystalShopDialog()
        {
            new Procedures(this).DorrotoGiftProductGetRequest(new DoneRequest((Message m) => {
                if (m.IsShowDialog) {
                    return;
                }
                //ショップ表示部分
                ModalCrystalShop crystalShop = null;
                crystalShop = ModalCrystalShop.Show(null);
                }), "crystal");
        }

        /// <summary>
        /// Leaves after a game over, once only: multiplayer goes to "Result", any other type to
        /// "Navigation". The second GameEnd argument is true here as in GiveUp, while the first one
        /// marks a give-up.
        /// </summary>
        private void ChangeSceneFromGameOver()
        {
            if (isSendEnd) {
                return;
            }
            isSendEnd = true;
            string sceneName = "Navigation";
            if (DataManager.BattleType.Equals(Constants.BattleNum.MULTI)) {
                sceneName = "Result";
            }
            gameData.GameEnd(false, true);
            SceneLoad(sceneName);
        }

        /// <summary>
        /// Same as ChangeSceneFromGameOver, but GameEnd is told this was a give-up.
        /// </summary>
        public void GiveUp()
        {
            if (isSendEnd) {
                return;
            }
            isSendEnd = true;
            string sceneName = "Navigation";
            if (DataManager.BattleType.Equals(Constants.BattleNum.MULTI)) {
                sceneName = "Result";
            }
            gameData.GameEnd(true, true);
            SceneLoad(sceneName);
        }

        /// <summary>
        /// Called when a falling piece reaches its cell; it opens piece input again.
        /// </summary>
        public void OnCompleteMoveCallback()
        {
            isAnimation = false;
        }

        /// <summary>
        /// Ends a cleared battle once and goes to "Result". If the state is already IDLE, nothing
        /// more happens, but isSendEnd is already set so later calls also stop. In multiplayer with
        /// an end skill pending, the attack is sent first and the scene loads from its reply.
        /// </summary>
        public void OnCompleteFadeFlareCallback()
        {
            if (isSendEnd) {
                return;
            }
            isSendEnd = true;
            if (gameData.GetState().Equals(State.IDLE)) {
                return;
            }

            GFTLog.D("OnCompleteFadeFlareCallback");
            gameData.GameEnd(false, false);
            if (DataManager.BattleType == Constants.BattleNum.MULTI) {
                if (gameData.IsPutEndSkill()) {
                    gameData.DoGameAttackProcedures(this, new DoneRequest((Message m) => {
                            gameData.AddReceivedDamage();
                            SceneLoad("Result");
                            return;
                    }));
                } else {
                    SceneLoad("Result");
                }
            } else {
                SceneLoad("Result");
            }
        }

        /// <summary>
        /// Runs when the game over text stops falling, and from a tap in GAMEOVER: IDLE stops any
        /// second run. Only NORMAL and EVENT runs are offered a continue, 1 second later; every
        /// other type leaves the scene at once.
        /// </summary>
        public void OnCompleteGameOver()
        {
            if (gameData.GetState().Equals(State.IDLE)) {
                return;
            }
            ChangeState(State.IDLE);

            if (!DataManager.BattleType.Equals(Constants.BattleNum.NORMAL) &&
                !DataManager.BattleType.Equals(Constants.BattleNum.EVENT)) {
                ChangeSceneFromGameOver();
                return;
            }
            CoroutineCommon.CallWaitForSeconds(1f, () => {
                ShowConfirmContinueDialog();
                });
        }

        /// <summary>
        /// Sends the end procedures first; only their reply starts the black fade and the scene
        /// load.
        /// </summary>
        private void SceneLoad(string Scene)
        {
            gameData.DoGameEndProcedures(this, new DoneRequest((Message m) => {
                CameraFade.StartAlphaFade(Color.black, false, Constants.SCENE_FADE_TIME, 0f, () => {
                    ComUtil.SceneLoad(Scene);
                });
            }));
        }

        /// <summary>
        /// Finds the tutorial covers and arrow, switches each on and then off, puts the arrow at
        /// sibling index 5 and allows the first DoTutorial.
        /// </summary>
        private void InitTutorial()
        {
            GFTLog.D("InitTutorial");
            tutorialTransform = tutorialCanvas.gameObject.transform;
            textGood = tutorialTransform.FindDeep("GroupGood").gameObject.GetComponent<TutorialGoodText>();
            coverAll = tutorialTransform.FindDeep("ImageAllCover").gameObject;
            coverAll.SetActive(true);//最初の表示確認用に外からいじるためここでtrueに.
            coverOtherChara = tutorialTransform.FindDeep("ImageOtherCharaCover").gameObject;
            coverOtherChara.SetActive(true);
            coverOtherEnemy = tutorialTransform.FindDeep("GroupOtherEnemyCover").gameObject;
            coverOtherEnemy.SetActive(true);
            coverOtherOneChara = tutorialTransform.FindDeep("GroupOtherOneCharaCover").gameObject;
            coverOtherOneChara.SetActive(true);
            arrowImage = tutorialTransform.FindDeep("ImageTutorialArrow").gameObject.GetComponent<TutorialArrowImage>();
            arrowImage.gameObject.SetActive(true);
            arrowImage.gameObject.transform.SetSiblingIndex(5);//最上部に表示.
            coverAll.SetActive(false);
            coverOtherChara.SetActive(false);
            coverOtherEnemy.SetActive(false);
            coverOtherOneChara.SetActive(false);
            arrowImage.gameObject.SetActive(false);
            isDoTutorial = true;
            isShowingDialog = false;
        }

        /// <summary>
        /// Starts the tutorial step for the current stage and battle, once per isDoTutorial, unless
        /// all enemies are dead. Stage 1 battles 1 to 3 teach attack, heal and combo; stage 2
        /// battles 1 to 3 teach miracle, attributes and skill; any other battle sets NONE. Each
        /// step shows its dialogs under TUTORIAL and later returns to READY.
        /// </summary>
        private void DoTutorial()
        {
            if (gameData.IsEnemyAllDead()) {
                return;
            }
            if (!isDoTutorial) {
                return;
            }
            isDoTutorial = false;
            GFTLog.D("DoTutorial");
            ChangeState(State.TUTORIAL);
            switch (DataManager.TutorialNum) {
                case Constants.TutorialNum.STAGE_1:
                    switch (gameData.GetNowBattleCount()) {
                        case 1:
                            GFTLog.D("DoTutorial ATTACK");
                            tutorialState = TutorialState.ATTACK;
                            ModalTutorial battleTutorial = null;
                            battleTutorial = ModalTutorial.ShowBattle1_1 (
                                new ModalTutorialOptions()
                                {
                                    useAutoClose = false,
                                    positiveButtonDelegate = () => {
                                        if (battleTutorial != null) {
                                            battleTutorial.CloseTransition(() => {
                                                PreparationTapTutorial();
                                            });
                                        }
                                    }
                                }
                            );
                            break;
                        case 2:
                            GFTLog.D("DoTutorial HEAL");
                            // The first visit shows the turn dialogs and gives free input; a later
                            // READY in this battle goes to the guided heal tap.
                            if (!isTapHeal) {
                                tutorialState = TutorialState.HEAL;
                                ModalTutorial turnTutorial = null;
                                turnTutorial = ModalTutorial.ShowBattle1_5 (
                                    new ModalTutorialOptions()
                                    {
                                        useAutoClose = false,
                                        positiveButtonDelegate = () => {
                                            if (turnTutorial != null) {
                                                turnTutorial.CloseTransition(() => {
                                                    ModalTutorial tryTapTutorial = null;
                                                    tryTapTutorial = ModalTutorial.ShowBattle1_6 (
                                                        new ModalTutorialOptions()
                                                        {
                                                            useAutoClose = false,
                                                            positiveButtonDelegate = () => {
                                                                if (tryTapTutorial != null) {
                                                                    tryTapTutorial.CloseTransition(() => {
                                                                        ChangeState(State.READY);
                                                                        ChangeEnable(true);
                                                                        CoroutineCommon.CallWaitForOneFrame(()=>{
                                                                            // Set a frame after READY, so the DoTutorial call of
                                                                            // this same READY does not start the next step at
                                                                            // once.
                                                                            isDoTutorial = true;
                                                                        });
                                                                    });
                                                                }
                                                            }
                                                        }
                                                    );
                                                });
                                            }
                                        }
                                    }
                                );
                                isTapHeal = true;
                            } else {
                                PreparationHealTutorial();
                            }
                            break;
                        case 3:
                            GFTLog.D("DoTutorial COMBO");
                            tutorialState = TutorialState.COMBO;
                            ModalTutorial comboTutorial = null;
                            comboTutorial = ModalTutorial.ShowBattle1_10 (
                                new ModalTutorialOptions()
                                {
                                    useAutoClose = false,
                                    positiveButtonDelegate = () => {
                                        if (comboTutorial != null) {
                                            comboTutorial.CloseTransition(() => {
                                                ModalTutorial tryComboTutorial = null;
                                                tryComboTutorial = ModalTutorial.ShowBattle1_11 (
                                                    new ModalTutorialOptions()
                                                    {
                                                        useAutoClose = false,
                                                        positiveButtonDelegate = () => {
                                                            if (tryComboTutorial != null) {
                                                                tryComboTutorial.CloseTransition(() => {
                                                                    ChangeState(State.READY);
                                                                    ChangeEnable(true);
                                                                    CoroutineCommon.CallWaitForOneFrame(() => {
                                                                        isDoTutorial = true;
                                                                        // Waits for the player's combo, which
                                                                        // AfterTapComboTutorial checks on each tap.
                                                                        isTutorialTap = true;
                                                                    });
                                                                });
                                                            }
                                                        }
                                                    }
                                                );
                                            });
                                        }
                                    }
                                }
                            );
                            break;
                        default:
                            tutorialState = TutorialState.NONE;
                            break;
                    }
                    break;
                case Constants.TutorialNum.STAGE_2:
                    switch (gameData.GetNowBattleCount()) {
                        case 1:
                            GFTLog.D("DoTutorial MIRACLE");
                            tutorialState = TutorialState.MIRACLE;
                            PreparationMiracleTutorial();
                            break;
                        case 2:
                            GFTLog.D("DoTutorial ATTR_ENEMY");
                            tutorialState = TutorialState.ATTR_ENEMY;
                            PreparationAttrTutorial();
                            break;
                        case 3:
                            GFTLog.D("DoTutorial SKILL");
                            tutorialState = TutorialState.SKILL;
                            ModalTutorial skillTutorial = null;
                            skillTutorial = ModalTutorial.ShowBattle2_10 (
                                new ModalTutorialOptions()
                                {
                                    useAutoClose = false,
                                    positiveButtonDelegate = () => {
                                        if (skillTutorial != null) {
                                            skillTutorial.CloseTransition(() => {
                                                ChangeState(State.READY);
                                                CoroutineCommon.CallWaitForOneFrame(() => {
                                                    BeforeSkillTutorial();
                                                });
                                            });
                                        }
                                    }
                                }
                            );
                            break;
                        default:
                            tutorialState = TutorialState.NONE;
                            break;
                    }
                    break;
                default:
                    tutorialState = TutorialState.NONE;
                    break;
            }
            isShowedGood = false;
        }

        /// <summary>
        /// Shows the tap dialog and, after the dialog animation, colors the target cells with index
        /// 2 and recolors neighbours holding 2 to 0. After the dialog closes, BeforeTapTutorial
        /// runs a frame after READY.
        /// </summary>
        private void PreparationTapTutorial()
        {
            GFTLog.D("PreparationTapTutorial");
            if (!isCreatedMiracle) {
                ModalTutorial tapTutorial = null;
                tapTutorial = ModalTutorial.ShowBattle1_2 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (tapTutorial != null) {
                                tapTutorial.CloseTransition(() => {
                                    ChangeState(State.READY);
                                    CoroutineCommon.CallWaitForOneFrame(() => { 
                                        BeforeTapTutorial();
                                    });
                                });
                            }
                        }
                    }
                );
                CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
                    foreach (int[] posIndexes in tapGreenPosList) {
                        GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                        GameUtil.GetPiece(obj).ChangeColor(2, false);
                    }
                    foreach (int[] posIndexes in tapNotGreenPosList) {
                        GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                        //配置で被らないように
                        if (GameUtil.GetPiece(obj).colorIndex == 2) {
                            GameUtil.GetPiece(obj).ChangeColor(0, false);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Disables the board, shows the full cover and arrow, then raises and enables only the
        /// target cells, so only they can be tapped; the tutorial then waits for that tap.
        /// </summary>
        private void BeforeTapTutorial()
        {
            GFTLog.D("BeforeTapTutorial");
            ChangeEnable(false);
            coverAll.SetActive(true);
            arrowImage.SetArrowPos(dictArrowPos[tutorialState], true);
            foreach (int[] posIndexes in tapGreenPosList) {
                GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                GameUtil.GetPiece(obj).SetSortingOrder(1);
                GameUtil.GetPiece(obj).ChangeEnable(true);
            }
            isTutorialTap = true;
        }

        /// <summary>
        /// Same pattern as the tap step, with the heal cells and color index 5.
        /// </summary>
        private void PreparationHealTutorial()
        {
            GFTLog.D("PreparationHealTutorial");
            ModalTutorial healTutorial = null;
            healTutorial = ModalTutorial.ShowBattle1_7 (
                new ModalTutorialOptions()
                {
                    useAutoClose = false,
                    positiveButtonDelegate = () => {
                        if (healTutorial != null) {
                            healTutorial.CloseTransition(() => {
                                ChangeState(State.READY);
                                CoroutineCommon.CallWaitForOneFrame(() => { 
                                    BeforeHealTutorial();
                                });
                            });
                        }
                    }
                }
            );
            CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
                foreach (int[] posIndexes in tapHealPosList) {
                    GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                    GameUtil.GetPiece(obj).ChangeColor(5, false);
                }
                foreach (int[] posIndexes in tapNotHealPosList) {
                    GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                    //配置で被らないように
                    if (GameUtil.GetPiece(obj).colorIndex == 5) {
                        GameUtil.GetPiece(obj).ChangeColor(0, false);
                    }
                }
            });
        }

        /// <summary>
        /// Same as BeforeTapTutorial for the heal cells.
        /// </summary>
        private void BeforeHealTutorial()
        {
            GFTLog.D("BeforeHealTutorial");
            ChangeEnable(false);
            coverAll.SetActive(true);
            arrowImage.SetArrowPos(dictArrowPos[tutorialState], true);
            foreach (int[] posIndexes in tapHealPosList) {
                GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                GameUtil.GetPiece(obj).SetSortingOrder(1);
                GameUtil.GetPiece(obj).ChangeEnable(true);
            }
            isTutorialTap = true;
        }

        /// <summary>
        /// The first miracle step colors five cells with index 2 so tapping them makes a miracle
        /// piece. The second shows another dialog and, through SwapPiece, moves the miracle piece
        /// into the center cell. Either way BeforeMiracleTutorial runs a frame after READY.
        /// </summary>
        private void PreparationMiracleTutorial()
        {
            GFTLog.D("PreparationMiracleTutorial");
            isShowedGood = false;
            if (!isCreatedMiracle) {
                ModalTutorial miracleTutorial = null;
                miracleTutorial = ModalTutorial.ShowBattle2_1 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (miracleTutorial != null) {
                                miracleTutorial.CloseTransition(() => {
                                    ChangeState(State.READY);
                                    CoroutineCommon.CallWaitForOneFrame(() => { 
                                        BeforeMiracleTutorial();
                                    });
                                });
                            }
                        }
                    }
                );
                CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
                    foreach (int[] posIndexes in tapMiraclePosList) {
                        GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                        GameUtil.GetPiece(obj).ChangeColor(2, false);
                    }
                    foreach (int[] posIndexes in tapNotMiraclePosList) {
                        GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                        //配置で被らないように
                        if (GameUtil.GetPiece(obj).colorIndex == 2) {
                            GameUtil.GetPiece(obj).ChangeColor(0, false);
                        }
                    }
                });
            } else {
                ModalTutorial miracleTutorial = null;
                miracleTutorial = ModalTutorial.ShowBattle2_2 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (miracleTutorial != null) {
                                miracleTutorial.CloseTransition(() => {
                                    ChangeState(State.READY);
                                    CoroutineCommon.CallWaitForOneFrame(() => { 
                                        BeforeMiracleTutorial();
                                    });
                                });
                            }
                        }
                    }
                );
                CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
                    SwapPiece();
                });
            }
        }

        /// <summary>
        /// The first step enables the five group cells above the cover; the second enables only the
        /// center cell holding the miracle piece.
        /// </summary>
        private void BeforeMiracleTutorial()
        {
            GFTLog.D("BeforeMiracleTutorial");
            ChangeEnable(false);
            coverAll.SetActive(true);
            arrowImage.SetArrowPos(dictArrowPos[tutorialState], true);
            if (!isCreatedMiracle) {
                foreach (int[] posIndexes in tapMiraclePosList) {
                    GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                    GameUtil.GetPiece(obj).SetSortingOrder(1);
                    GameUtil.GetPiece(obj).ChangeEnable(true);
                }
            } else {
                GameObject obj = pieceObjs[tapMiraclePos[0], tapMiraclePos[1]];
                GameUtil.GetPiece(obj).ChangeEnable(true);
            }
            isTutorialTap = true;
        }

        /// <summary>
        /// Before the fire enemy is tapped, it shows three dialogs and then the enemy step. After,
        /// it shows the piece dialog and colors the target cells with index 1 and neighbours
        /// holding 1 with 0. BeforeAttrTutorial runs a frame after READY in both cases.
        /// </summary>
        private void PreparationAttrTutorial()
        {
            GFTLog.D("PreparationAttrTutorial");
            if (!isTargeted) {
                ModalTutorial attr1Tutorial = null;
                attr1Tutorial = ModalTutorial.ShowBattle2_4 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (attr1Tutorial != null) {
                                attr1Tutorial.CloseTransition(() => {
                                    ModalTutorial attr2Tutorial = null;
                                    attr2Tutorial = ModalTutorial.ShowBattle2_5 (
                                        new ModalTutorialOptions()
                                        {
                                            useAutoClose = false,
                                            positiveButtonDelegate = () => {
                                                if (attr2Tutorial != null) {
                                                    attr2Tutorial.CloseTransition(() => {
                                                        ModalTutorial attr3Tutorial = null;
                                                        attr3Tutorial = ModalTutorial.ShowBattle2_6 (
                                                            new ModalTutorialOptions()
                                                            {
                                                                useAutoClose = false,
                                                                positiveButtonDelegate = () => {
                                                                    if (attr3Tutorial != null) {
                                                                        attr3Tutorial.CloseTransition(() => {
                                                                            ChangeState(State.READY);
                                                                            CoroutineCommon.CallWaitForOneFrame(() => { 
                                                                                BeforeAttrTutorial();
                                                                            });
                                                                        });
                                                                    }
                                                                }
                                                            }
                                                        );
                                                    });
                                                }
                                            }
                                        }
                                    );
                                });
                            }
                        }
                    }
                );
            } else {
                ModalTutorial attrTutorial = null;
                attrTutorial = ModalTutorial.ShowBattle2_7 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (attrTutorial != null) {
                                attrTutorial.CloseTransition(() => {
                                    ChangeState(State.READY);
                                    CoroutineCommon.CallWaitForOneFrame(() => { 
                                        BeforeAttrTutorial();
                                    });
                                });
                            }
                        }
                    }
                );
                CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
                    foreach (int[] posIndexes in tapBluePosList) {
                        GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                        GameUtil.GetPiece(obj).ChangeColor(1, false);
                    }
                    foreach (int[] posIndexes in tapNotBluePosList) {
                        GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                        //配置で被らないように
                        if (GameUtil.GetPiece(obj).colorIndex == 1) {
                            GameUtil.GetPiece(obj).ChangeColor(0, false);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// The enemy step shows the cover that leaves enemies open; the piece step covers
        /// everything but the target cells.
        /// </summary>
        private void BeforeAttrTutorial()
        {
            GFTLog.D("BeforeAttrTutorial");
            ChangeEnable(false);
            arrowImage.SetArrowPos(dictArrowPos[tutorialState], true);
            if (!isTargeted) {
                coverOtherEnemy.SetActive(true);
            } else {
                coverAll.SetActive(true);
                foreach (int[] posIndexes in tapBluePosList) {
                    GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                    GameUtil.GetPiece(obj).SetSortingOrder(1);
                    GameUtil.GetPiece(obj).ChangeEnable(true);
                }
            }
            isTutorialTap = true;
        }

        /// <summary>
        /// Covers all but one character and fills characters[1]'s skill count to its maximum turn
        /// count so its skill can be used now.
        /// </summary>
        private void BeforeSkillTutorial()
        {
            GFTLog.D("BeforeSkillTutorial");
            ChangeEnable(false);
            coverOtherOneChara.SetActive(true);
            arrowImage.SetArrowPos(dictArrowPos[tutorialState], true);
            characters[1].AllyStatusData.AddSkillCount(characters[1].AllyStatusData.skillMaxTurn);
            isTutorialTap = true;
        }

        /// <summary>
        /// Sends the player's tap to the current step's handler, but only while a tap is awaited.
        /// </summary>
        private void AfterTapTutorial()
        {
            if (!isTutorialTap) {
                return;
            }
            GFTLog.D("AfterTapTutorial");
            switch (tutorialState){
                case TutorialState.ATTACK:
                    AfterTapAttackTutorial();
                    break;
                case TutorialState.HEAL:
                    AfterTapHealTutorial();
                    break;
                case TutorialState.COMBO:
                    AfterTapComboTutorial();
                    break;
                case TutorialState.MIRACLE:
                    AfterTapMiracleTutorial();
                    break;
                case TutorialState.ATTR_ENEMY:
                    AfterTapAttrEnemyTutorial();
                    break;
                case TutorialState.ATTR_PIECE:
                    AfterTapAttrPieceTutorial();
                    break;
                case TutorialState.SKILL:
                    AfterTapSkillTutorial();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ends the guided tap: covers and arrow go, TUTORIAL holds the game while the good text
        /// plays, then a dialog closes into READY with pieces enabled.
        /// </summary>
        private void AfterTapAttackTutorial()
        {
            GFTLog.D("AfterTapAttackTutorial");
            isTutorialTap = false;
            coverAll.SetActive(false);
            arrowImage.SetArrowVisible(false);
            ChangeState(State.TUTORIAL);
            ShowGood(()=> {
                ModalTutorial attackTutorial = null;
                attackTutorial = ModalTutorial.ShowBattle1_3 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (attackTutorial != null) {
                                attackTutorial.CloseTransition(() => {
                                    ChangeState(State.READY);
                                    ChangeEnable(true);
                                });
                            }
                        }
                    }
                );
            });
        }

        /// <summary>
        /// Like the attack version, but character damage is paused during the good text and dialog,
        /// with the other characters covered, and resumed when the dialog closes.
        /// </summary>
        private void AfterTapHealTutorial()
        {
            GFTLog.D("AfterTapHealTutorial");
            isTutorialTap = false;
            coverAll.SetActive(false);
            arrowImage.SetArrowVisible(false);
            ChangeState(State.TUTORIAL);
            foreach (Character chara in characters) {
                chara.PauseDamage();
            }
            ShowGood(()=> {
                coverOtherChara.SetActive(true);
                ModalTutorial healTutorial = null;
                healTutorial = ModalTutorial.ShowBattle1_8 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        useOverlay = false,
                        positiveButtonDelegate = () => {
                            if (healTutorial != null) {
                                healTutorial.CloseTransition(() => {
                                    coverOtherChara.SetActive(false);
                                    foreach (Character chara in characters) {
                                        chara.ResumeDamage();
                                    }
                                    ChangeState(State.READY);
                                    ChangeEnable(true);
                                });
                            }
                        }
                    }
                );
            });
        }

        /// <summary>
        /// Waits for a combo count of 2 or more; then the step ends and only the good text plays.
        /// </summary>
        private void AfterTapComboTutorial()
        {
            if (gameData.ComboCounter < 2) {
                GFTLog.D("AfterTapComboTutoria return");
                return;
            }
            GFTLog.D("AfterTapComboTutorial");
            isTutorialTap = false;
            isDoTutorial = false;
            ShowGood();
        }

        /// <summary>
        /// After the first miracle step's good text, starts the second step; after the second's,
        /// returns to READY.
        /// </summary>
        private void AfterTapMiracleTutorial()
        {
            GFTLog.D("AfterTapMiracleTutorial");
            isTutorialTap = false;
            coverAll.SetActive(false);
            arrowImage.SetArrowVisible(false);
            ChangeState(State.TUTORIAL);
            ShowGood(()=>{
                if (!isCreatedMiracle) {
                    isCreatedMiracle = true;
                    PreparationMiracleTutorial();
                } else {
                    ChangeState(State.READY);
                }
            });
        }

        /// <summary>
        /// The fire enemy was tapped: the step changes to ATTR_PIECE and the piece step begins.
        /// </summary>
        private void AfterTapAttrEnemyTutorial()
        {
            isTutorialTap = false;
            coverOtherEnemy.SetActive(false);
            arrowImage.SetArrowVisible(false);
            ChangeState(State.TUTORIAL);
            isTargeted = true;
            tutorialState = TutorialState.ATTR_PIECE;
            PreparationAttrTutorial();
        }

        /// <summary>
        /// Plays the good text and returns to READY so the chosen cells can be removed.
        /// </summary>
        private void AfterTapAttrPieceTutorial()
        {
            GFTLog.D("AfterTapAttrPieceTutorial");
            isTutorialTap = false;
            coverAll.SetActive(false);
            arrowImage.SetArrowVisible(false);
            ChangeState(State.TUTORIAL);
            ShowGood(()=>{
                ChangeState(State.READY);
            });
        }

        /// <summary>
        /// Only removes the cover and arrow; the skill itself carries on through ActSkill.
        /// </summary>
        private void AfterTapSkillTutorial()
        {
            GFTLog.D("AfterTapSkillTutorial");
            isTutorialTap = false;
            coverOtherOneChara.SetActive(false);
            arrowImage.SetArrowVisible(false);
        }

        /// <summary>
        /// Handles each step after an attack, from READY; ATTR_ENEMY has no branch.
        /// </summary>
        private void AfterAttackTutorial()
        {
            GFTLog.D("AfterAttackTutorial");
            switch (tutorialState){
                case TutorialState.ATTACK:
                    AfterAttackAttackTutorial();
                    break;
                case TutorialState.HEAL:
                    AfterAttackHealTutorial();
                    break;
                case TutorialState.COMBO:
                    AfterAttackComboTutorial();
                    break;
                case TutorialState.MIRACLE:
                    AfterAttackMiracleTutorial();
                    break;
                case TutorialState.ATTR_ENEMY://吸収されている時は攻撃が行われないので下の処理を直接読む
                    break;
                case TutorialState.ATTR_PIECE:
                    AfterAttackAttrTutorial();
                    break;
                case TutorialState.SKILL:
                    AfterAttackSkillTutorial();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Once all enemies are dead, shows the review dialog; closing it counts the battle and
        /// goes to STANDBY for the next one, allowing the next step.
        /// </summary>
        private void AfterAttackAttackTutorial()
        {
            if (!gameData.IsEnemyAllDead()) {
                return;
            }
            GFTLog.D("AfterAttackAttackTutorial");
            isShowedGood = false;
            ChangeState(State.TUTORIAL);
            ShowGood(()=>{
                ModalTutorial attackTutorialReview = null;
                attackTutorialReview = ModalTutorial.ShowBattle1_4 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (attackTutorialReview != null) {
                                attackTutorialReview.CloseTransition(() => {
                                    gameData.AddBattleCount();
                                    ChangeState(State.STANDBY);
                                    isDoTutorial = true;
                                });
                            }
                        }
                    }
                );
            });
        }

        /// <summary>
        /// Re-enables pieces while enemies remain; when all are dead, shows the review and moves to
        /// the next battle.
        /// </summary>
        private void AfterAttackHealTutorial()
        {
            if (!gameData.IsEnemyAllDead()) {
                ChangeEnable(true);
                return;
            }
            GFTLog.D("AfterAttackHealTutorial");
            ChangeState(State.TUTORIAL);
            ModalTutorial healTutorialReview = null;
            healTutorialReview = ModalTutorial.ShowBattle1_9 (
                new ModalTutorialOptions()
                {
                    useAutoClose = false,
                    positiveButtonDelegate = () => {
                        if (healTutorialReview != null) {
                            healTutorialReview.CloseTransition(() => {
                                gameData.AddBattleCount();
                                ChangeState(State.STANDBY);
                                isDoTutorial = true;
                            });
                        }
                    }
                }
            );
        }

        /// <summary>
        /// When all enemies are dead, shows the review once and ends with CLEAR; otherwise
        /// re-enables pieces.
        /// </summary>
        private void AfterAttackComboTutorial()
        {
            GFTLog.D("AfterAttackComboTutorial");
            if (gameData.IsEnemyAllDead()) {
                if (isShowingDialog) {
                    return;
                }
                isShowingDialog = true;
                ChangeState(State.TUTORIAL);
                ModalTutorial comboTutorialReview = null;
                comboTutorialReview = ModalTutorial.ShowBattle1_12 (
                    new ModalTutorialOptions()
                    {
                        useAutoClose = false,
                        positiveButtonDelegate = () => {
                            if (comboTutorialReview != null) {
                                comboTutorialReview.CloseTransition(() => {
                                    ChangeState(State.CLEAR);
                                });
                            }
                        }
                    }
                );
            } else {
                ChangeEnable(true);
            }
        }

        /// <summary>
        /// Same pattern as the heal review, with the miracle review dialog.
        /// </summary>
        private void AfterAttackMiracleTutorial()
        {
            if (!gameData.IsEnemyAllDead()) {
                ChangeEnable(true);
                return;
            }
            GFTLog.D("AfterAttackHealTutorial");
            ChangeState(State.TUTORIAL);
            ModalTutorial miracleTutorialReview = null;
            miracleTutorialReview = ModalTutorial.ShowBattle2_3 (
                new ModalTutorialOptions()
                {
                    useAutoClose = false,
                    positiveButtonDelegate = () => {
                        if (miracleTutorialReview != null) {
                            miracleTutorialReview.CloseTransition(() => {
                                gameData.AddBattleCount();
                                ChangeState(State.STANDBY);
                                isDoTutorial = true;
                            });
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Shows the attribute and race dialogs after the first ally attack of the piece step, then
        /// sets isFirstAttacked and lets the enemies act.
        /// </summary>
        private void AfterAllyAttackAttrTutorial()
        {
            GFTLog.D("AfterAllyAttackAttrTutorial");
            ChangeState(State.TUTORIAL);
            ModalTutorial attrTutorial = null;
            attrTutorial = ModalTutorial.ShowBattle2_8 (
                new ModalTutorialOptions()
                {
                    useAutoClose = false,
                    positiveButtonDelegate = () => {
                        if (attrTutorial != null) {
                            attrTutorial.CloseTransition(() => {
                                ModalTutorial raceTutorial = null;
                                raceTutorial = ModalTutorial.ShowBattle2_9 (
                                    new ModalTutorialOptions()
                                    {
                                        useAutoClose = false,
                                        positiveButtonDelegate = () => {
                                            if (raceTutorial != null) {
                                                raceTutorial.CloseTransition(() => {
                                                    isFirstAttacked = true;
                                                    ChangeState(State.ENEMY_ATTACK);
                                                });
                                            }
                                        }
                                    }
                                );
                            });
                        }
                    }
                }
            );
        }

        /// <summary>
        /// When all enemies are dead, counts the battle and goes to STANDBY 0.5 seconds later;
        /// otherwise re-enables pieces.
        /// </summary>
        private void AfterAttackAttrTutorial()
        {
            if (!gameData.IsEnemyAllDead()) {
                ChangeEnable(true);
                return;
            }
            GFTLog.D("AfterAttackAttrTutorial");
            CoroutineCommon.CallWaitForSeconds(0.5f, () => {
                gameData.AddBattleCount();
                ChangeState(State.STANDBY);
                isDoTutorial = true;
            });
        }

        /// <summary>
        /// When all enemies are dead, shows the two skill review dialogs once and ends with CLEAR;
        /// otherwise re-enables pieces.
        /// </summary>
        private void AfterAttackSkillTutorial()
        {
            if (!gameData.IsEnemyAllDead()) {
                ChangeEnable(true);
                return;
            }
            if (isShowingDialog) {
                return;
            }
            isShowingDialog = true;
            GFTLog.D("AfterAttackSkillTutorial");
            ChangeState(State.TUTORIAL);
            ModalTutorial skillTutorial = null;
            skillTutorial = ModalTutorial.ShowBattle2_11 (
                new ModalTutorialOptions()
                {
                    useAutoClose = false,
                    positiveButtonDelegate = () => {
                        if (skillTutorial != null) {
                            skillTutorial.CloseTransition(() => {
                                ModalTutorial skillTutorialReview = null;
                                skillTutorialReview = ModalTutorial.ShowBattle2_12 (
                                    new ModalTutorialOptions()
                                    {
                                        useAutoClose = false,
                                        positiveButtonDelegate = () => {
                                            if (skillTutorialReview != null) {
                                                skillTutorialReview.CloseTransition(() => {
                                                    ChangeState(State.CLEAR);
                                                });
                                            }
                                        }
                                    }
                                );
                            });
                        }
                    }
                }
            );
        }

        /// <summary>
        /// Moves the miracle piece made in the first step into the center cell: it reads the
        /// center's color and finds which other group cell holds the miracle piece, then sets the
        /// center to a miracle piece drawn above the others and gives the other cell the center's
        /// former color.
        /// </summary>
        private void SwapPiece()
        {
            GFTLog.D("SwapPiece");
            int centerColorIndex = Define.PIECE_MIRACLE;
            int[] miraclePos = tapMiraclePos;
            foreach (int[] posIndexes in tapMiraclePosList) {
                GFTLog.D("pos X" + posIndexes[0] + " Y:" + posIndexes[1]);
                GameObject obj = pieceObjs[posIndexes[0], posIndexes[1]];
                if (posIndexes[0] == tapMiraclePos[0] && posIndexes[1] == tapMiraclePos[1]) {
                    centerColorIndex = GameUtil.GetPiece(obj).colorIndex;
                    GFTLog.D("centerColorIndex:" + centerColorIndex);
                } else if (GameUtil.GetPiece(obj).colorIndex == Define.PIECE_MIRACLE) {
                    miraclePos = posIndexes;
                    GFTLog.D("miraclePos X" + miraclePos[0] + " Y:" + miraclePos[1]);
                }
            }
            if (centerColorIndex == 6) {
                return;
            }
            GameUtil.GetPiece(pieceObjs[tapMiraclePos[0], tapMiraclePos[1]]).ChangeColor(Define.PIECE_MIRACLE, false);
            GameUtil.GetPiece(pieceObjs[tapMiraclePos[0], tapMiraclePos[1]]).SetSortingOrder(1);
            GameUtil.GetPiece(pieceObjs[miraclePos[0], miraclePos[1]]).ChangeColor(centerColorIndex, false);
            GameUtil.GetPiece(pieceObjs[miraclePos[0], miraclePos[1]]).SetSortingOrder(-1);
        }

        /// <summary>
        /// Plays the good text once per step and then the callback; later calls do nothing,
        /// including not calling the callback.
        /// </summary>
        private void ShowGood(Action callback = null)
        {
            if (isShowedGood) {
                return;
            }
            GFTLog.D("ShowGood");
            textGood.PlaySlideAnimation(callback);
            isShowedGood = true;
        }

        /** ステージシナリオチュートリアル用デバッグ */
        public void OnClickJammer()
        {
            // Turns three random non-debuff pieces into jammer pieces.
            for (int i = 0; i < 3; i ++) {
                ChangeDebufPieceRandom((int)PieceColor.JAMMER);
            }
        }

        /// <summary>
        /// Turns three random non-debuff pieces into bombs; bombDamage is left at its default of 0.
        /// </summary>
        public void OnClickBomb()
        {
            for (int i = 0; i < 3; i ++) {
                ChangeDebufPieceRandom((int)PieceColor.BOMB);
            }
        }

        /// <summary>
        /// Freezes three random unfrozen pieces.
        /// </summary>
        public void OnClickFreeze()
        {
            for (int i = 0; i < 3; i ++) {
                ChangeFreezeRandom();
            }
        }

        /// <summary>
        /// Adds a status up buff to a random living ally; Range(0, 3) picks Status 0, 1 or 2.
        /// </summary>
        public void OnClickStatusUp()
        {
            BuffStatusData data = new BuffStatusData(BuffState.STATUS_UP, (Status)UnityEngine.Random.Range(0, 3), 50f, 3, false);
            Character character = GetAliveAllyRandom();
            gameData.AddBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds a damage reduction buff to a random living ally.
        /// </summary>
        public void OnClickReduction()
        {
            BuffStatusData data = new BuffStatusData(BuffState.DAMAGE_REDUCTION, Status.NONE, 50f, 3, false);
            Character character = GetAliveAllyRandom();
            gameData.AddBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds a gradual heal buff to a random living ally.
        /// </summary>
        public void OnClickHeal()
        {
            BuffStatusData data = new BuffStatusData(BuffState.GRADUALLY_HEAL, Status.NONE, 50f, 3, false);
            Character character = GetAliveAllyRandom();
            gameData.AddBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds a status down debuff to a random living ally; the status is 0, 1 or 2.
        /// </summary>
        public void OnClickStatusDown()
        {
            DeBuffStatusData data = new DeBuffStatusData(DeBuffState.STATUS_DOWN, (Status)UnityEngine.Random.Range(0, 3), 50f, 3, true);
            Character character = GetAliveAllyRandom();
            gameData.AddDeBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds poison to a random living ally.
        /// </summary>
        public void OnClickPoison()
        {
            DeBuffStatusData data = new DeBuffStatusData(DeBuffState.POISON, Status.NONE, 50f, 3, true);
            Character character = GetAliveAllyRandom();
            gameData.AddDeBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds a seal to a random living ally.
        /// </summary>
        public void OnClickSealed()
        {
            DeBuffStatusData data = new DeBuffStatusData(DeBuffState.SEALED, Status.NONE, 50f, 3, true);
            Character character = GetAliveAllyRandom();
            gameData.AddDeBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds paralysis to a random living ally.
        /// </summary>
        public void OnClickParalysis()
        {
            DeBuffStatusData data = new DeBuffStatusData(DeBuffState.PARALYSIS, Status.NONE, 50f, 3, true);
            Character character = GetAliveAllyRandom();
            gameData.AddDeBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds an injury debuff to a random living ally.
        /// </summary>
        public void OnClickInjury()
        {
            DeBuffStatusData data = new DeBuffStatusData(DeBuffState.INJURY, Status.NONE, 50f, 3, true);
            Character character = GetAliveAllyRandom();
            gameData.AddDeBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Adds an illness debuff to a random living ally.
        /// </summary>
        public void OnClickIllness()
        {
            DeBuffStatusData data = new DeBuffStatusData(DeBuffState.ILLNESS, Status.NONE, 50f, 3, true);
            Character character = GetAliveAllyRandom();
            gameData.AddDeBuff(GetAllySlotFromCharacter(character), data);
        }

        /// <summary>
        /// Picks one random piece that is not jammer, bomb or frozen and plays its change to the
        /// given color; a bomb also gets the damage value. Nothing happens when no such piece
        /// exists.
        /// </summary>
        private void ChangeDebufPieceRandom(int colorIndex, int bombDamage = 0)
        {
            List<Piece> list = GetNotDebufPieceList();
            if(list.Count <= 0) {
                return;
            }
            int rand = UnityEngine.Random.Range(0, list.Count);
            list[rand].PlayConvertPieceAnimation((PieceColor)colorIndex);
            if (colorIndex.Equals((int)PieceColor.BOMB)) {
                list[rand].bombDamage = bombDamage;
            }
        }

        /// <summary>
        /// Board pieces that are neither jammer nor bomb and not frozen.
        /// </summary>
        private List<Piece> GetNotDebufPieceList()
        {
            List<Piece> list = new List<Piece>();
            for (int i = 0; i < 7; i ++) {
                for (int j = 0; j < 6; j ++) {
                    Piece piece= GameUtil.GetPiece(pieceObjs[i, j]);
                    if (!piece.colorIndex.Equals((int)PieceColor.JAMMER) &&
                       !piece.colorIndex.Equals((int)PieceColor.BOMB) &&
                       !piece.isFreeze) {
                        list.Add(piece);
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Freezes one random unfrozen piece, but only while at least two are unfrozen.
        /// </summary>
        private void ChangeFreezeRandom()
        {
            List<Piece> list = GetNotFreezePieceList();
            if(list.Count <= 1) {
                return;
            }
            int rand = UnityEngine.Random.Range(0, list.Count);
            list[rand].Freeze();
        }

        /// <summary>
        /// Board pieces that are not frozen.
        /// </summary>
        private List<Piece> GetNotFreezePieceList()
        {
            List<Piece> list = new List<Piece>();
            for (int i = 0; i < 7; i ++) {
                for (int j = 0; j < 6; j ++) {
                    Piece piece = GameUtil.GetPiece(pieceObjs[i, j]);
                    if (!piece.isFreeze) {
                        list.Add(piece);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Draws the log window over the lower half of the screen while the debug canvas is active.
        /// </summary>
        void OnGUI()
        {
            if(debugUICanvas.gameObject.activeSelf){
                GFTLog.DrawLogWindow (new Rect (0, Screen.height*0.5f, Screen.width*1.0f, Screen.height * 0.5f),false);
            }
        }
    }
}
