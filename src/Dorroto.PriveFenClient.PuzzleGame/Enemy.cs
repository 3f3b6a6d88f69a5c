/*
 * Drives one enemy on the puzzle battle screen: its HP bar, its buff and debuff icon, its target
 * marker, its tap handling, its idle and attack motions, and its one-shot effects. The controller
 * passed to SetCtrl must be set before Start runs, because Start reads this enemy's status data
 * from it. From then on the controller reports damage, healing and status changes through the
 * public methods, and they redraw the bar from the local hp copy or from the status data. Most
 * motion runs as iTween value tweens that call back into public methods by name, so renaming those
 * methods breaks the chains. Death is noticed in Update or HitDamage and runs once: a fade-out,
 * then the gold and item drop, then the object is deactivated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using StansAssets.Animation;
using System;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// Lives on the enemy's UI object, next to a 2D collider that OnClickUp hit-tests against
    /// screen taps.
    /// </summary>
    public class Enemy : MonoBehaviour
    {
        /// <summary>
        /// Inspector toggles that make a tap play an effect instead of targeting this enemy.
        /// OnClickEnemy checks them in a fixed order and only the first one that is true acts.
        /// </summary>
        [SerializeField] private bool isTapActSlash = false;
        [SerializeField] private bool isTapActBeforeSkill = false;
        [SerializeField] private bool isTapActDropGold = false;

        [SerializeField] private bool isTapActSkillDamage = false;
        [SerializeField] private bool isTapActParalysis = false;
        [SerializeField] private bool isTapActPoison = false;

        [SerializeField] private bool isTapActStatusUp = false;
        [SerializeField] private bool isTapActStatusDown = false;
        [SerializeField] private bool isTapActReduction = false;
        [SerializeField] private bool isTapActDebuffRelease = false;
        [SerializeField] private bool isTapActRecovery = false;
        [SerializeField] private bool isTapActRunChain = false;
        [SerializeField] private bool isTapActFadeChain = false;
        [SerializeField] private bool isTapActAttackDown = false;
        [SerializeField] private bool isTapActRecoveryDown = false;

        public int uniqueId = 0;

        /// <summary>
        /// Its RectTransform size is saved in Start and used as the base size for every idle and
        /// action scaling tween.
        /// </summary>
        [SerializeField] private Image enemyImage; //Panelの画像
        private RectTransform enemyImageTransform;

        private Vector2 enemyImageDefaultSize;

        [SerializeField] private GameObject statusBarObject; //HPバーとターゲットマーカーがくっついたゲームオブジェクト

        [SerializeField] private Image hpAmountImage; //HPバー用の画像
        /// <summary>
        /// The bar is drawn by changing this mask's width. The full width is the width field, so
        /// the width shown is width multiplied by hp and divided by maxHp.
        /// </summary>
        [SerializeField] private Image hpAmountMask; //HPバー実際にサイズ等変更する画像
        private RectTransform hpAmountMaskTransform;
        [SerializeField] private Image hpFrameImage; //HPバー枠の画像
        [SerializeField] private Image statusImage; //バフデバフ画像
        [SerializeField] private Image targetMaker; //ターゲットマーカー
        private RectTransform targetMakerTransform;

        /// <summary>
        /// Indexed by the enemy's attribute cast to int, so each array needs an entry for every
        /// attribute value that status data can hold. The small pair is used when width is 200 or
        /// less, the large pair above that.
        /// </summary>
        [SerializeField] private Sprite[] smallFrameSprites;
        [SerializeField] private Sprite[] smallAmountSprites;
        [SerializeField] private Sprite[] largeFrameSprites;
        [SerializeField] private Sprite[] largeAmountSprites;
        /// <summary>
        /// Indexed by targetStatus for status-up and status-down entries, and by the buff or debuff
        /// state plus 2 for every other state.
        /// </summary>
        [SerializeField] private Sprite[] buffStateImages;
        [SerializeField] private Sprite[] debuffStateImages;

        /// <summary>
        /// Local anchored position inside the enemy where each spawned effect is placed.
        /// </summary>
        [SerializeField] private Vector3 enemyCenterPos = Vector3.zero;

        //エフェクト
        [SerializeField] private EffectBeforeSkill beforeSkill;
        [SerializeField] private ParticleSystem hitEffect;
        [SerializeField] private GameObject effectSlashObj;
        [SerializeField] private GameObject effectStatusObj;
        [SerializeField] private GameObject effectReductionObj;
        [SerializeField] private GameObject effectHealObj;
        [SerializeField] private GameObject effectDropObj;
        [SerializeField] private GameObject effectRunChainObj;
        [SerializeField] private GameObject effectFadeChainObj;

        /// <summary>
        /// Counts down by frame time in BufDebufChange. It starts at zero, so the first buff or
        /// debuff is shown on the first frame that has one. After that the icon changes once per
        /// defaultBuffTimer seconds.
        /// </summary>
        private float buffTimer = 0;
        private float defaultBuffTimer = 1.0f;
        /// <summary>
        /// One index shared by the buff and debuff lists. It is reset to 0 each time the icon
        /// switches list, so it always points into the list being shown.
        /// </summary>
        private int buffIndex = 0;
        private bool isBuffDisp = true;
        /// <summary>
        /// Set while a drop effect is playing, so OnCompleteDropAnime knows whether it should add
        /// gold and items before the object is deactivated.
        /// </summary>
        private bool isActDropAnimation = false;

        /// <summary>
        /// The marker rests at half of this size (60 by 85). SetValue grows it to the full size
        /// while it is being shown.
        /// </summary>
        private Vector2 targetMakerDefaultSize = new Vector2(120f, 170f);
        private Color transparencyColor = new Color(1f, 1f, 1f, 0f);

        /// <summary>
        /// Full length of the HP bar at maximum HP. It also chooses between the small and the large
        /// bar sprites.
        /// </summary>
        [SerializeField] private float width;
        [SerializeField] private float widthMargin;

        [SerializeField] private PawnStatusData enemyStatusData;

        public GameObject StatusBarObject
        {
            get { return statusBarObject; }
        }

        public PawnStatusData EnemyStatusData
        {
            get { return enemyStatusData; }
        }

        /// <summary>
        /// Copies of the status data's lists, made by UpdateBuffDebuff. The icon shows these
        /// copies, so changes to the status data's lists appear only after UpdateBuffDebuff runs
        /// again.
        /// </summary>
        private List<BuffStatusData> buff;
        private List<DeBuffStatusData> debuff;


        /// <summary>
        /// Local HP that the bar and IsDead use. It can differ from enemyStatusData.hp until
        /// DrawHP(bool) or SyncHP copies the status data value back in.
        /// </summary>
        [SerializeField] private int hp;

        private BasePuzzleController puzzleCtrl;

        private void Awake()
        {
            // Stops the hit particle if it was set to play on awake, so it does not fire when the
            // enemy is created.
            if (hitEffect.isPlaying)
            {
                hitEffect.Stop();
            }
        }

        // Use this for initialization
        private void Start()
        {
            // Uses puzzleCtrl, so SetCtrl must have run before this object's first frame.
            enemyStatusData = puzzleCtrl.GetPawnData(this);

            //HPの初期化
            hp = enemyStatusData.hp;

            //画層の変更
            var attr = enemyStatusData.attr;
            // Width values up to 200 use the small sprite set and anything wider uses the large
            // set.
            if (width > 200f)
            {
                hpFrameImage.sprite = largeFrameSprites[(int) attr];
                hpAmountImage.sprite = largeAmountSprites[(int) attr];
            }
            else
            {
                hpFrameImage.sprite = smallFrameSprites[(int) attr];
                hpAmountImage.sprite = smallAmountSprites[(int) attr];
            }

            //HP画像の初期化
            hpAmountMaskTransform = hpAmountMask.GetComponent<RectTransform>();
            // Sets the starting bar length without animation. For example, with width 300, maxHp
            // 1000 and hp 250, the mask is 300 × 0.25 = 75 wide.
            hpAmountMaskTransform.sizeDelta = new Vector2(width * GetAmountValue(enemyStatusData.maxHp, enemyStatusData.hp),
                hpAmountMaskTransform.sizeDelta.y);

            //targetMakerの初期化
            targetMakerTransform = targetMaker.GetComponent<RectTransform>();
            // The marker starts hidden and at half size, the rest state that SetTargetEnemy
            // restores when it hides the marker.
            targetMaker.enabled = false;
            this.targetMakerTransform.sizeDelta = new Vector2(this.targetMakerDefaultSize.x * 0.5f, this.targetMakerDefaultSize.y * 0.5f);
            
            enemyImageTransform = enemyImage.GetComponent<RectTransform>();
            // Stored before any tween runs, so the idle and action motions always scale from the
            // original size and never from a size that is already scaled.
            this.enemyImageDefaultSize = enemyImageTransform.sizeDelta;
            if (enemyStatusData.imageMainPath != null)
            {
                // The downloaded sprite is requested at the image's default pixel size.
                // OnCompleteDropAnime releases the same path when the enemy leaves.
                enemyImage.sprite = DLImage.GetSprite(enemyStatusData.imageMainPath, (int)enemyImageDefaultSize.x, (int)enemyImageDefaultSize.y);
            }
            // Copies hp from the status data again and snaps the bar to match, with no tween.
            DrawHP(false);
        }

        // Update is called once per frame
        private void Update()
        {
            // isDead makes the death sequence run only once. Later frames skip the icon update and
            // the death check.
            if (!this.isDead)
            {
                BufDebufChange();
                // A hit that brings hp to zero does not start the death in HitDamage itself. This
                // check starts it on the next frame.
                if (IsDead())
                {
                    SoundManager.PlaySE(SeNum.BATTLE_ENEMY_DOWN);
                    
                    EnemyFadeOut();
                    this.isDead = true;
                }
            }

            // Every enemy receives every mouse release. OnClickUp then checks whether the release
            // landed on this enemy's own collider.
            if (Input.GetMouseButtonUp(0))
            {
                OnClickUp();
            }
        }

        /// <summary>
        /// Must be called before Start. Start, tap handling, drops and every motion callback go
        /// through this controller.
        /// </summary>
        public void SetCtrl(BasePuzzleController ctrl)
        {
            this.puzzleCtrl = ctrl;
        }

        private void OnClickUp()
        {
            // While the controller is in debug mode, taps are ignored.
            if (puzzleCtrl.isDebug())
            {
                return;
            }

            Vector3 inputPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            //Rayを飛ばして当たっているものを取得する
            Collider2D col = Physics2D.OverlapPoint(puzzleCtrl.gameUICamera.ScreenToWorldPoint(inputPos));

            if (col != null && col.gameObject.Equals(gameObject))
            {
                OnClickEnemy();
            }
        }

        /// <summary>
        /// Each flag that is true replaces that list with a new copy of the status data's list, or
        /// with an empty list when the status data has none or null. A list whose flag is false
        /// keeps its old contents.
        /// </summary>
        public void UpdateBuffDebuff(bool isResetBuff = true, bool isResetDebuff = true)
        {
            if (isResetBuff)
            {
                if (enemyStatusData.buff != null && enemyStatusData.buff.Count > 0)
                {
                    buff = new List<BuffStatusData>(enemyStatusData.buff);
                }
                else
                {
                    buff = new List<BuffStatusData>();
                }
            }

            if (isResetDebuff)
            {
                if (enemyStatusData.debuff != null && enemyStatusData.debuff.Count > 0)
                {
                    debuff = new List<DeBuffStatusData>(enemyStatusData.debuff);
                }
                else
                {
                    debuff = new List<DeBuffStatusData>();
                }
            }
        }

        /// <summary>
        /// Parented with worldPositionStays false, so the prefab keeps its local scale and is then
        /// placed at the enemy centre.
        /// </summary>
        public void StartSlashEffect()
        {
            var instance = Instantiate(SlashEffect);
            instance.SetParent(gameObject.transform, false);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            instance.GetComponent<EffectSlashParticle>().Play();
        }

        public void StartBeforeSkillEffect(Action callback = null)
        {
            beforeSkill.StartEffect(callback);
        }

        /// <summary>
        /// With no dropData the gold animation plays, and otherwise the item animation for that
        /// bonus. Both fly toward the quest header and call callback when they finish.
        /// </summary>
        public void StartDropEffect(Action callback = null, DropBonusData dropData = null)
        {
            var instance = Instantiate(effectDropObj);
            // First parented to the enemy so that enemyCenterPos places it in the enemy's local
            // space. It is then moved to the enemy's parent while keeping its world position, so
            // deactivating the enemy at the end of the drop does not hide the effect.
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;
            instance.transform.SetParent(gameObject.transform.parent);
            instance.SetActive(true);
            if (dropData == null) //八ゴールド
            {
                instance.GetComponent<EffectDrop>().PlayGold(this, puzzleCtrl.questHeader.gameObject, callback);
            }
            else
            {
                instance.GetComponent<EffectDrop>().PlayItem(this, puzzleCtrl.questHeader.gameObject, dropData, callback);
            }
        }
        /// <summary>
        /// Loads its prefab from Resources on every call and tints it with the attacking
        /// character's attribute colour. With no character it uses the NONE attribute colour.
        /// </summary>
        public void StartSkillDamageEffect(Character chara = null, Action callback = null)
        {
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectDamageSkillNew"));
            instance.name = "EffectDamageSkill";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;
            Color attrColor = chara == null
                ? AttrColor.GetAttrColor(Attribute.NONE)
                : AttrColor.GetAttrColor(chara.AllyStatusData.attr);
            instance.GetComponent<EffectDamageSkill>().StartEnemyDamageSkillEffect(attrColor, callback);
        }
        /// <summary>
        /// Like the other status effects below, it is found again by its child name. If one is
        /// already showing, no second one is made, and callback is still called right away, so a
        /// caller waiting on it is not left hanging.
        /// </summary>
        public void StartParalysisEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectParalysis") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectParalysisLightning"));
            instance.name = "EffectParalysis";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            //サイズ 0:なし 1:小 2:中 3:大
            instance.GetComponent<EffectParalysis>().PlayEnemyParalysisAnimation(enemyStatusData.size, callback);
        }

        public void StartPoisonEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectPoison") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // The prefab is loaded from Resources on each call. The instance is renamed so that
            // the FindChild check above can find it later.
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectPoison"));
            instance.name = "EffectPoison";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            //サイズ 0:なし 1:小 2:中 3:大
            instance.GetComponent<EffectPoison>().PlayEnemyPoisonAnimation(enemyStatusData.size, callback);
        }

        public void StartStatusUpEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectStatusUp") != null)
            {
                // Logs the repeat call before calling back straight away.
                GFTLog.D("Enemy StartStatusUpEffect Exist",true);
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectStatusUp"));
            instance.name = "EffectStatusUp";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            //サイズ 0:なし 1:小 2:中 3:大
            instance.GetComponent<EffectStatusUp>().PlayEnemyStatusUp(enemyImage, enemyStatusData.size, callback);
        }

        public void StartStatusDownEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectStatusDown") != null)
            {
                GFTLog.D("Enemy StartStatusDownEffect Exist",true);
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectStatusDown"));
            instance.name = "EffectStatusDown";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            //サイズ 0:なし 1:小 2:中 3:大
            instance.GetComponent<EffectStatusDown>().PlayEnemyStatusDown(enemyImage, enemyStatusData.size, callback);
        }

        /// <summary>
        /// The child name checked here must match the name given to the instance below, or the
        /// repeat guard never finds the existing effect.
        /// </summary>
        public void StartReductionEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectReducion") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(effectReductionObj);
            instance.name = "EffectReducion";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            instance.GetComponent<EffectReduction>().PlayEnemyReduction(callback);
        }

        public void StartDebuffReleaseEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectDebuffRelease") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Loads its own prefab but drives it through the EffectHeal component, the same one
            // the recovery effect uses.
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectDebuffRelease"));
            instance.name = "EffectDebuffRelease";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            instance.GetComponent<EffectHeal>().PlayEnemyHeal(callback);
        }

        public void StartRecoveyEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectRecovery") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Uses the serialized prefab instead of a Resources load, but has the same name guard
            // and the same placement.
            var instance = Instantiate(effectHealObj);
            instance.name = "EffectRecovery";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            instance.GetComponent<EffectHeal>().PlayEnemyHeal(callback);
        }

        /// <summary>
        /// The run-chain effect and the fade-chain effect are both named EffectSeal. While either
        /// one is a child, a call to either method only calls back and spawns nothing.
        /// </summary>
        public void StartRunChainEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectSeal") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(effectRunChainObj);
            instance.name = "EffectSeal";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            instance.GetComponent<EffectRunChain>().StartEffectSealEnemy(callback);
        }

        public void StartFadeChainEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectSeal") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(effectFadeChainObj);
            instance.name = "EffectSeal";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            instance.GetComponent<EffectFadeChain>().StartEffectSealEnemy(callback);
        }

        public void StartAttackDownEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectAttackDown") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectAttackDown"));
            instance.name = "EffectAttackDown";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            //サイズ 0:なし 1:小 2:中 3:大
            instance.GetComponent<EffectAttackDown>().PlayEnemyAttackDown(enemyImage, enemyStatusData.size, callback);
        }

        public void StartRecoveryDownEffect(Action callback = null)
        {
            //すでにエフェクトが出ていたらエフェクトを出さない
            if (gameObject.transform.FindChild("EffectRecoveryDown") != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            var instance = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectRecoveryDown"));
            instance.name = "EffectRecoveryDown";
            instance.transform.SetParent(gameObject.transform);
            var obj = instance.GetComponent<RectTransform>();
            obj.anchoredPosition3D = enemyCenterPos;
            obj.localScale = Vector3.one;

            //サイズ 0:なし 1:小 2:中 3:大
            instance.GetComponent<EffectRecoveryDown>().PlayEnemyRecoveryDown(enemyImage, enemyStatusData.size, callback);
        }

        /// <summary>
        /// If hp is already zero or below, it only makes sure the death sequence has started, with
        /// the isDead flag shared with Update so it runs once. The damage itself is not applied.
        /// </summary>
        public void HitDamage(int damage, bool isAnimation = true)
        {
            if (IsDead())
            {
                if (!this.isDead)
                {
                    SoundManager.PlaySE(SeNum.BATTLE_ENEMY_DOWN);
                    EnemyFadeOut();
                    this.isDead = true;
                }
                return;
            }
            
            // Pass isAnimation false to lower HP without the slash effect. The bar still tweens.
            if (isAnimation)
            {
                StartSlashEffect();
            }
            
            // Lowers the local hp, clamped at zero, and tweens the bar toward the new ratio.
            DrawHP(damage, true);
        }

        /// <summary>
        /// Does nothing once hp is zero, so healing cannot bring a dead enemy back.
        /// </summary>
        public void CureHP(int curePoint)
        {
            if (IsDead() == true)
            {
                return;
            }
            
           DrawHP(curePoint, isDamage: false);
        }

        /// <summary>
        /// 指定した分のHP描画に即反映する
        /// 毒等の実際に状態で計算するダメージ時に行う
        /// </summary>
        public void SyncHP()
        {
            // Reads hp from the status data instead of applying an amount. Use it after the status
            // data has already been changed, for example after poison has been worked out there.
            DrawHP(true);
        }

        /// <summary>
        /// 死亡しているかどうか
        /// </summary>
        /// <returns>true:死亡 false:生存</returns>
        public bool IsDead()
        {
            // Uses the local hp, so it can report death before the status data's own hp reaches
            // zero, for example after KillEnemy.
            return hp <= 0;
        }

        /// <summary>
        /// パズルターンを経過して持続ターンを減らしていく
        /// </summary>
        public void ConsumeTurnEffect(bool isBuff = true, bool isDebuff = true)
        {
            //死んでいたら何もしない
            if (enemyStatusData.IsDead())
            {
                return;
            }
            
            enemyStatusData.DeleteBuffAndDeBuff(isBuff, isDebuff);
        }

        public void HitPoisonDamage(int poisonDamage)
        {
            //0以下の場合は実行しない
            if (poisonDamage <= 0)
            {
                return;
            }
            // Changes only the local hp. The bar is not redrawn until a later DrawHP, SyncHP or
            // KillEnemy call.
            FluctuationHP(true, poisonDamage);
        }

        #region 描画系処理

        /// <summary>
        /// Called each frame from Update while the enemy is alive. It shows one icon at a time: all
        /// buffs in turn, then all debuffs in turn, then back to the buffs. It only switches list
        /// when the other list has entries.
        /// </summary>
        private void BufDebufChange()
        {
            //バフもしくはデバフが1つ以上ある場合
            if ((buff != null && buff.Count > 0) || (debuff != null && debuff.Count > 0))
            {
                // Example with two buffs and one debuff: tick 1 shows buff 0, tick 2 shows buff 1
                // and switches to debuffs, tick 3 shows debuff 0 and switches back to buffs.
                buffTimer -= Time.deltaTime;
                if (buffTimer <= 0)
                {
                    //バフを表示するモードの場合
                    if (isBuffDisp)
                    {
                        //表示するバフがあった場合はバフがなるまで表示
                        if (buff != null && buff.Count > 0)
                        {
                            // The list may have shrunk since the last tick, so an index past its
                            // end starts again at 0.
                            if (buffIndex >= buff.Count)
                            {
                                buffIndex = 0;
                            }
                            // Status-up entries take their sprite from the stat they raise. Other
                            // buff states are placed after them in the sprite array.
                            if (buff[buffIndex].buffState.Equals(BuffState.STATUS_UP))
                            {
                                statusImage.sprite = buffStateImages[(int) buff[buffIndex].targetStatus];
                            }
                            else
                            {
                                statusImage.sprite = buffStateImages[(int) buff[buffIndex].buffState + 2];
                            }

                            buffIndex++;
                            if (buffIndex >= buff.Count)
                            {
                                buffIndex = 0;
                                if (debuff != null && debuff.Count > 0)
                                {
                                    //デバフ表示モードをtrue
                                    isBuffDisp = false;
                                }
                            }

                            if (!statusImage.enabled)
                            {
                                statusImage.enabled = true;
                            }
                        }
                        else //表示するバフが無ければ
                        {
                            //デバフ表示モードをtrue
                            isBuffDisp = false;
                        }
                    }
                    else //デバフを表示するモードの場合
                    {
                        //表示するデバフがあったらデバフが無くなるまで表示
                        if (debuff != null && debuff.Count > 0)
                        {
                            if (buffIndex >= debuff.Count)
                            {
                                buffIndex = 0;
                            }
                            if (debuff[buffIndex].debuffState.Equals(DeBuffState.STATUS_DOWN))
                            {
                                statusImage.sprite = debuffStateImages[(int) debuff[buffIndex].targetStatus];
                            }
                            else
                            {
                                statusImage.sprite = debuffStateImages[(int) debuff[buffIndex].debuffState + 2];
                            }

                            buffIndex++;
                            if (buffIndex >= debuff.Count)
                            {
                                buffIndex = 0;
                                if (buff != null && buff.Count > 0)
                                {
                                    //バフ表示モードをtrue
                                    isBuffDisp = true;
                                }
                            }

                            if (!statusImage.enabled)
                            {
                                statusImage.enabled = true;
                            }
                        }
                        else //表示するバフが無ければ
                        {
                            //バフ表示モードをtrue
                            isBuffDisp = true;
                        }
                    }

                    buffTimer = defaultBuffTimer;
                }
            }
            else
            {
                // With both lists empty, the icon is hidden once and the index is reset, so the
                // next buff shown starts from the first one.
                if (statusImage.enabled)
                {
                    statusImage.enabled = false;
                    buffIndex = 0;
                }
            }
        }

        /// <summary>
        /// HPの表示
        /// </summary>
        /// <param name="isAnimation">アニメーションを実行するかどうか true:実行</param>
        private void DrawHP(bool isAnimation = true)
        {
            //HPはthreeGで持たせて、戻少しのみで扱うように変更
            hp = enemyStatusData.hp;
            //最大値と現在値から減らすHPバー用のAmountvalueを計算
            float amountValue = GetAmountValue(enemyStatusData.maxHp, enemyStatusData.hp);

            //アニメーションさせる場合はバーの長さを変更させていく処理を加える
            if (isAnimation)
            {
                //バーの長さを取得して
                var from = hpAmountMaskTransform.sizeDelta.x;
                //その長さとhp比から変化させる最終値を計算して
                var to = width * amountValue;
                //itweenで徐々にバーの長さを変化させる
                iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to,
                    Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "DrawHPAnimation", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
            }
            //アニメーションする必要がない場合は最終形状をそのまま入れ込む
            else
            {
                // The end width without a tween. For example, width 300 with 400 of 800 HP gives
                // 150.
                hpAmountMaskTransform.sizeDelta = new Vector2(width * amountValue, hpAmountMaskTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// 指定した分のHPを描画に即反映する
        /// 通常攻撃の被弾時や回復の時に行う
        /// </summary>
        /// <param name="point">ダメージもしくは回復量</param>
        /// <param name="isDamage">ダメージの場合はtrue</param>
        /// <param name="isAnimation">アニメーションを実行するかどうか 実行する:true</param>
        private void DrawHP(int point, bool isDamage, bool isAnimation = true)
        {
            //渡ってきたダメージか回復をhpに適用して
            FluctuationHP(isDamage, point);
            //最大値と渡ってきたダメージ、もしくは回復を適用した値から現在のHPバーのAmountを計算
            float amountValue = GetAmountValue(enemyStatusData.maxHp, hp);

            //アニメーションさせる場合はバーの長さを変更させていく処理を加える
            if (isAnimation)
            {
                //現在のバーの長さを取得して
                var from = hpAmountMaskTransform.sizeDelta.x;
                //その長さとhp比から変化させる最終値を計算して
                var to = width * amountValue;
                //itweenで徐々にバーの長さを変化させる
                iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to,
                    Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "DrawHPAnimation", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
            }
            //アニメーションする必要がない場合は最終形状をそのまま入れ込む
            else
            {
                // Adds a fixed 12 units to the end width. The tween path above and the other
                // DrawHP overload do not add it.
                hpAmountMaskTransform.sizeDelta = new Vector2(width * amountValue + 12f, hpAmountMaskTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// Clamps to the range 0 to maxHp. For example, hp 30 with 50 damage gives 0, and hp 90
        /// with 20 healing and maxHp 100 gives 100.
        /// </summary>
        private void FluctuationHP(bool isDecrease, int point)
        {
            //ダメージを受ける場合
            if (isDecrease)
            {
                if (hp - point < 0)
                {
                    hp = 0;
                }
                else
                {
                    hp -= point;
                }
            }
            else //HPが回復した場合
            {
                if (hp + point > enemyStatusData.maxHp)
                {
                    hp = enemyStatusData.maxHp;
                }
                else
                {
                    hp += point;
                }
            }
        }

        /// <summary>
        /// 演出上敵を倒した場合の処理
        /// </summary>
        public void KillEnemy()
        {
            //hpは強制的に0
            hp = 0;
            //最大値と渡ってきたダメージ、もしくは回復を適用した値から現在のHPバーのAmountを計算
            float amountValue = GetAmountValue(enemyStatusData.maxHp, hp);

            //現在のバーの長さを取得して
            var from = hpAmountMaskTransform.sizeDelta.x;
            //その長さとhp比から変化させる最終値を計算して
            var to = width * amountValue;
            //itweenで徐々にバーの長さを変化させる
            iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to,
                Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "DrawHPAnimation", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
        }

        //HPに一緒に使うと1フレーム分だけ前の値で描画される
        public void DrawHPAnimation(float value)
        {
            //HPバーの描画
            hpAmountMaskTransform.sizeDelta = new Vector2(value, hpAmountMaskTransform.sizeDelta.y);
        }

        /// <summary>
        /// 最大値と現在地からHPバー用の値を返す
        /// </summary>
        private float GetAmountValue(int maxValue, int nowValue)
        {
            // Gives a float ratio, so integer HP does not round down to 0. For example, 250 of
            // 1000 gives 0.25.
            return (float)nowValue / (float)maxValue;
        }

        #endregion

        //ターゲットが敵になった
        public void OnClickEnemy()
        {
            // The toggles are checked in declaration order. With none set, the tap asks the
            // controller to move the target marker to this enemy.
            if (this.isTapActSlash)
            {
                this.StartSlashEffect();
                return;
            }
            if (this.isTapActBeforeSkill)
            {
                this.beforeSkill.StartEffect();
                return;
            }
            if (this.isTapActSkillDamage)
            {
                this.StartSkillDamageEffect();
                return;
            }
            if (this.isTapActDropGold)
            {
                StartDropEffect();
                return;
            }
            //追加更新（特殊効果）
            if (this.isTapActParalysis)
            {
                this.StartParalysisEffect();
                return;
            }
            if (this.isTapActPoison)
            {
                this.StartPoisonEffect();
                return;
            }
            if (this.isTapActStatusUp)
            {
                this.StartStatusUpEffect();
                return;
            }
            if (this.isTapActStatusDown)
            {
                this.StartStatusDownEffect();
                return;
            }
            if (this.isTapActReduction)
            {
                this.StartReductionEffect();
                return;
            }
            if (this.isTapActDebuffRelease)
            {
                this.StartDebuffReleaseEffect();
                return;
            }
            if (this.isTapActRecovery)
            {
                this.StartRecoveyEffect();
                return;
            }
            if (this.isTapActRunChain)
            {
                this.StartRunChainEffect();
                return;
            }
            if (this.isTapActFadeChain)
            {
                this.StartFadeChainEffect();
                return;
            }
            if (this.isTapActAttackDown)
            {
                this.StartAttackDownEffect();
                return;
            }
            if (this.isTapActRecoveryDown)
            {
                this.StartRecoveryDownEffect();
                return;
            }
            puzzleCtrl.SetTargetMaker(this);
        }


        /// <summary>
        /// ターゲットマーカーの表示非表示
        /// </summary>
        /// <param name="isTarget"></param>
        public void SetTargetEnemy(bool isTarget)
        {
            //ターゲット表示中にターゲットOnが来たら演出実行しない
            if (targetMaker.enabled && isTarget)
            {
                return;
            }

            targetMaker.enabled = isTarget;
            if (isTarget)
            {
                //itweenで徐々にサイズを変化させる
                iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0f, Constants.ITWEEN_PARAM_TO, 1f,
                    Constants.ITWEEN_PARAM_TIME, 0.1f, Constants.ITWEEN_PARAM_ON_UPDATE, "SetValue"));
            }
            else
            {
                // Hiding puts the marker back to half size with no rotation, the same state Start
                // leaves it in, so the next show tween starts from a matching pose.
                targetMakerTransform.sizeDelta = new Vector2(targetMakerDefaultSize.x * 0.5f,
                    targetMakerDefaultSize.y * 0.5f);
                targetMakerTransform.eulerAngles = Vector3.zero;
            }
        }

        public bool IsShowTargetMaker()
        {
            return targetMaker.enabled;
        }


        /// <summary>
        /// itweenから決められた値をもらってサイズを変更する
        /// </summary>
        /// <param name="value"></param>
        private void SetValue(float value)
        {
            float x = targetMakerDefaultSize.x * 0.5f;
            float y = targetMakerDefaultSize.y * 0.5f;

            // Linear from half size to full size, with a clockwise turn of up to 90 degrees. For
            // example, value 0.5 gives 90 by 127.5 and a z angle of -45.
            float valueX = x * value + x;
            float valueY = y * value + y;
            Vector2 changeSize = new Vector2(valueX, valueY);

            float rad = 90 * value;
            Vector3 changeRotation = new Vector3(0, 0, -rad);

            targetMakerTransform.sizeDelta = changeSize;
            targetMakerTransform.eulerAngles = changeRotation;
        }
        
        /// <summary>
        /// 敵が表示されるときのアニメ演出
        /// </summary>
        public void EnemyFadeIn()
        {
            //単純にFadeインさせる
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, 1f,
                Constants.ITWEEN_PARAM_TIME, 1f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "SetAlpha",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        public void SetAlpha(float alpha)
        {
            // Applied to every Image under this object with white RGB, so only the alpha changes.
            Color startColor = new Color(1.0f, 1.0f, 1.0f, alpha);
            GameUtil.ChangeColorOfAllImage(gameObject,startColor);
        }

        public void OnCompleteFadeIn()
        {
            // Starts the idle motion only after the fade-in has finished.
            StartWaitingMotion();
        }

        /// <summary>
        /// ターン開始時点にスタートする
        /// </summary>
        private void StartWaitingMotion()
        {
            // The first half of the idle loop runs 0 to animationWaitScale over 1.5 seconds.
            // OnCompleteWaitingMotion and OnCompleteWaitingReturn then start each other in turn,
            // so the idle tween keeps running while the object is active.
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, animationWaitScale,
                Constants.ITWEEN_PARAM_TIME, 1.5f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateWaitingMotion",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWaitingMotion",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        public void OnUpdateWaitingMotion(float value)
        {
            // The idle tween keeps running during attacks and actions, but it changes the size
            // only while isWaitingAction is true, so the two motions never fight over the size.
            if (isWaitingAction)
            {
                // Width grows by twice the value and height shrinks by the value. For example,
                // with value 0.01 and a 200 by 200 image the size becomes 204 by 198.
                var sizeX = enemyImageDefaultSize.x + (enemyImageDefaultSize.x * (value * 2));
                var sizeY = enemyImageDefaultSize.y - (enemyImageDefaultSize.y * value);
                enemyImageTransform.sizeDelta = new Vector2(sizeX, sizeY);
            }
        }

        public void OnCompleteWaitingMotion()
        {
            // The return half runs from animationWaitScale back to 0 over 1.5 seconds.
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, animationWaitScale,
                Constants.ITWEEN_PARAM_TO, 0f,
                Constants.ITWEEN_PARAM_TIME, 1.5f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateWaitingMotion",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWaitingReturn",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        public void OnCompleteWaitingReturn()
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, animationWaitScale,
                Constants.ITWEEN_PARAM_TIME, 1.5f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateWaitingMotion",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteWaitingMotion",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        /// <summary>
        /// 敵の行動アニメーション
        /// </summary>
        public void EnemyAction()
        {
            // Pauses the idle resizing until OnCompleteEnemyActionBack sets this flag back to
            // true.
            isWaitingAction = false;
            // Grows the image by up to 10 percent in 0.25 seconds, and EnemyActionBack shrinks it
            // back in the same time. For example, 200 by 200 goes to 220 by 220 and back.
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, 0.1f,
                Constants.ITWEEN_PARAM_TIME, 0.25f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateEnemyAction",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteEnemyAction",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        public void OnUpdateEnemyAction(float value)
        {
            // Scales both sides by the same factor of the default size, so the image keeps its
            // proportions during the action.
            var sizeX = enemyImageDefaultSize.x + (enemyImageDefaultSize.x * value);
            var sizeY = enemyImageDefaultSize.y + (enemyImageDefaultSize.y * value);
            enemyImageTransform.sizeDelta = new Vector2(sizeX, sizeY);
        }

        public void OnCompleteEnemyAction()
        {
            EnemyActionBack();
        }

        public void EnemyActionBack()
        {
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0.1f,
                Constants.ITWEEN_PARAM_TO, 0f,
                Constants.ITWEEN_PARAM_TIME, 0.25f,
                Constants.ITWEEN_PARAM_DELAY, 0f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateEnemyAction",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteEnemyActionBack",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        /// <summary>
        /// The controller is told only after the image is back at its default size and the idle
        /// resizing has been allowed again.
        /// </summary>
        public void OnCompleteEnemyActionBack()
        {
            isWaitingAction = true;
            puzzleCtrl.ActionEnemyCallback();
        }

        /// <summary>
        /// 攻撃アニメーション IsAttackがtrrueなら下から上に攻撃
        /// </summary>
        public void EnemyAttackMove(bool isAttack)
        {
            // Pauses the idle resizing for the length of the move. OnCompleteAttackMove turns it
            // back on.
            isWaitingAction = false;
            var scaleLarge = 0.3f;
            var time = 0.30f;
            // A world-space position. The x value stays the same and only y is tweened.
            var rect = enemyImage.transform.position;
            Hashtable ht= new Hashtable();
            ht.Add(Constants.ITWEEN_PARAM_X, rect.x);
            ht.Add(Constants.ITWEEN_PARAM_TIME, time);
            ht.Add(Constants.ITWEEN_PARAM_ON_START, "OnStartAttackMove");
            ht.Add(Constants.ITWEEN_PARAM_ON_START_PARAMS, isAttack);
            ht.Add(Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject);
            ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteAttackMove");
            ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, isAttack);
            ht.Add(Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject);
            // True moves the image 0.3 world units down and false moves it 0.3 up. Both are
            // measured from where it stands now, so a true move followed by a false move brings it
            // back to its starting point.
            if (isAttack)
            {
                ht.Add(Constants.ITWEEN_PARAM_Y, rect.y-scaleLarge);
            }
            else
            {
                ht.Add(Constants.ITWEEN_PARAM_Y, rect.y+scaleLarge);
            }
            // Tweens the image's own transform rather than this object's, so the collider and the
            // status bar stay where they are.
            iTween.MoveTo(enemyImage.gameObject, ht);
        }

        public void OnStartAttackMove(bool isAttack)
        {
            // The controller gets a start callback only for the outward attack move.
            if (isAttack)
            {
                puzzleCtrl.AttackToAllyStartCallback();
            }
        }

        public void OnCompleteAttackMove(bool isAttack)
        {
            // The outward move reports that the attack has landed. The return move reports that
            // the attack has finished.
            if (isAttack)
            {
                puzzleCtrl.AttackToAllyCallback();
            }
            else
            {
                puzzleCtrl.AttackToAllyFinishCallback();
            }
            isWaitingAction = true;
         }

        /// <summary>
        /// ターゲットが亡くなった際のフェードアウト
        /// </summary>
        public void EnemyFadeOut()
        {
            // Waits 0.5 seconds, then fades alpha from 1 to 0 over one second. When it ends,
            // OnCompleteFadeOut does the drop and cleanup.
            iTween.ValueTo(gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 1f,
                Constants.ITWEEN_PARAM_TO, 0f,
                Constants.ITWEEN_PARAM_TIME, 1f,
                Constants.ITWEEN_PARAM_DELAY, 0.5f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "SetAlphaForFadeOut",
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOut",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                ));
        }

        public void SetAlphaForFadeOut(float alpha)
        {
            // Tints every Image with a fixed purple-grey colour while the alpha falls.
            Color startColor = new Color(0.5f, 0.3f, 0.5f, alpha);
            GameUtil.ChangeColorOfAllImage(gameObject, startColor);
        }
        
        public void OnCompleteFadeOut()
        {
            GFTLog.D("OnCompleteFadeOut",true);
            // The alive count is lowered before any drop animation plays, so the controller sees
            // the enemy as gone at once.
            puzzleCtrl.DecreaseAliveEnemyCount();
            // Multi battles skip every drop animation and go straight to cleanup.
            // isActDropAnimation is still false there, so no gold or item is added.
            if (DataManager.BattleType == Constants.BattleNum.MULTI)
            {
                OnCompleteDropAnime();
                return;
            }
            //ドロップはここで
            if (enemyStatusData.acquisitionGold > 0 || (enemyStatusData.dropBonus.IsDropBonusType(BonusType.GOLD)))
            {
                isActDropAnimation = true;
                StartDropEffect(OnCompleteDropAnime);
            }
            if (enemyStatusData.dropBonus.IsDrop() && !(enemyStatusData.dropBonus.IsDropBonusType(BonusType.GOLD)))
            {
                isActDropAnimation = true;
                StartDropEffect(OnCompleteDropAnime, enemyStatusData.dropBonus);
            }
            // With nothing to drop, cleanup runs right away.
            if (!isActDropAnimation)
            {
                OnCompleteDropAnime();
            }
        }

        public void OnCompleteDropAnime()
        {
            // The flag is cleared before the totals are added, so only the first call after a drop
            // adds gold and items.
            if (isActDropAnimation)
            {
                isActDropAnimation = false;
                // The gold total adds the fixed gold and a gold bonus. For example, 50 acquisition
                // gold and a gold bonus of 30 add 80.
                var gold = 0;
                if (enemyStatusData.acquisitionGold > 0)
                {
                    gold += enemyStatusData.acquisitionGold;
                }
                if (enemyStatusData.dropBonus.IsDrop() && enemyStatusData.dropBonus.IsDropBonusType(BonusType.GOLD))
                {
                    gold += enemyStatusData.dropBonus.amount;
                }
                puzzleCtrl.questHeader.AddMoney(gold);
                if (enemyStatusData.dropBonus.IsDrop() && !(enemyStatusData.dropBonus.IsDropBonusType(BonusType.GOLD)))
                {
                    // A non-gold bonus passes its amount to AddItem.
                    puzzleCtrl.questHeader.AddItem(enemyStatusData.dropBonus.amount);
                }
            }
            //アセットバンドル用のダウンロードしたイメージを解放
            DLImage.ReleaseImage(enemyStatusData.imageMainPath);
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Prefab transform cloned by StartSlashEffect. It must have an EffectSlashParticle and a
        /// RectTransform.
        /// </summary>
        [SerializeField] private Transform SlashEffect;
        /// <summary>
        /// Set once the death sequence has started, by Update or by HitDamage. It keeps the sound
        /// and the fade-out from playing twice.
        /// </summary>
        private bool isDead;
        /// <summary>
        /// True while the idle motion may resize the image. The action and attack methods clear it
        /// and their completion callbacks set it again.
        /// </summary>
        private bool isWaitingAction = true;
        /// <summary>
        /// Peak value of the idle tween. OnUpdateWaitingMotion turns it into about twice this
        /// fraction of extra width and this fraction of lost height.
        /// </summary>
        [SerializeField] private float animationWaitScale = 0.01f;
    }
}
