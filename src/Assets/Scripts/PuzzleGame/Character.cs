/*
 * Drives one ally's portrait in the puzzle battle UI. It pulls the ally's PawnStatusData from the
 * puzzle controller, draws the HP and skill gauges, cycles the buff and debuff icons, shows the
 * attack factor and spawns one-off effect objects on request. The class keeps its own copy of HP,
 * so the damage, poison and heal display calls move the shown HP ahead of the data, and SyncHP,
 * ReSetDraw and HitBombDamage copy the data value back. Update polls the data every frame to
 * enable the skill button, catch the moment the shown HP reaches zero, animate factor changes and
 * apply pending cures. The buff lists on screen are copies that change only through
 * UpdateBuffDebuff, so the data's buff changes stay hidden until it runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using StansAssets.Animation;
using System.Linq;
using Dorroto.PriveFenClient.PuzzleGame;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// Awake runs first: it caches the bar transform and the digit sprites and hides the skill
    /// effect. Start then reads the data and draws the first state. Most gauge, effect and tween
    /// methods below read allyStatusData, so they need Start or ReSetStatus to have fetched it
    /// first. When the slot is empty the object is deactivated and Update never runs.
    /// </summary>
    public class Character : MonoBehaviour
    {
        /// <summary>
        /// パズル制御クラス
        /// </summary>
        [SerializeField]
        private BasePuzzleController puzzleCtrl;

        /// <summary>
        /// 戦闘キャラのID
        /// </summary>
        public int id;

        /// <summary>
        /// プレイヤーのステータスデータ
        /// </summary>
        public PawnStatusData AllyStatusData
        {
            get
            {
                return this.allyStatusData;
            }
        }

        /// <summary>
        /// キャラクター画像アイコン
        /// </summary>
        [SerializeField]
        private GameObject charaIcon;

        /// <summary>
        /// キャラクター画像
        /// </summary>
        [SerializeField]
        private Image characterImage;

        /// <summary>
        /// キャラクターの枠画像
        /// </summary>
        [SerializeField]
        private Image frameImage;

        /// <summary>
        /// 戦闘不能時に表示するバツ画像
        /// </summary>
        [SerializeField]
        private Image crossImage;

        /// <summary>
        /// エフェクト画像
        /// </summary>
        [SerializeField]
        private Transform effectImage;

        /// <summary>
        /// ステータス画像
        /// </summary>
        [SerializeField]
        private Image statusImage;

        /// <summary>
        /// HP画像
        /// </summary>
        [SerializeField]
        private Image hpAmountMask;

        /// <summary>
        /// HP画像のトランスフォーム
        /// </summary>
        private RectTransform hpAmountMaskTransform;

        /// <summary>
        /// スキル画像
        /// </summary>
        [SerializeField]
        private Image skillAmount;

        /// <summary>
        /// HP数字画像
        /// </summary>
        [SerializeField]
        private Image[] hpNumImages;

        /// <summary>
        /// ダメージテキスト
        /// </summary>
        [SerializeField]
        private AllyDamageText damageText;

        /// <summary>
        /// バフ状態の画像
        /// </summary>
        [SerializeField]
        private Sprite[] buffStateImages;

        /// <summary>
        /// デバフ状態の画像
        /// </summary>
        [SerializeField]
        private Sprite[] debuffStateImages;

        /// <summary>
        /// tap画像
        /// </summary>
        [SerializeField]
        private Image tapImage;

        /// <summary>
        /// ファクター数字画像
        /// </summary>
        [SerializeField]
        private Image[] factorNumImages;

        /// <summary>
        /// ファクター画像全体
        /// </summary>
        [SerializeField]
        private GameObject factorObj;

        /// <summary>
        /// アイコン画像全体
        /// </summary>
        [SerializeField]
        private GameObject charaThumbnailObj;

        /// <summary>
        /// 攻撃を受けた時のエフェクト
        /// </summary>
        [SerializeField]
        private ParticleSystem hitEffect;

        /// <summary>
        /// 攻撃エフェクト
        /// </summary>
        [SerializeField]
        private GameObject effectSlashObj;

        /// <summary>
        /// ステータスアップのエフェクト
        /// </summary>
        [SerializeField]
        private GameObject effectStatusObj;

        /// <summary>
        /// 軽減のエフェクト
        /// </summary>
        [SerializeField]
        private GameObject effectReductionObj;

        /// <summary>
        /// 回復のエフェクト
        /// </summary>
        [SerializeField]
        private GameObject effectHealObj;

        /// <summary>
        /// 封印のエフェクト
        /// </summary>
        [SerializeField]
        private GameObject effectRunChainObj;

        /// <summary>
        /// 封印解除のエフェクト
        /// </summary>
        [SerializeField]
        private GameObject effectFadeChainObj;

        /// <summary>
        /// Full width of the HP bar mask at maximum HP. The bar is sized as width × hp / maxHp, so
        /// 300 of 1200 HP gives 118 × 0.25 = 29.5.
        /// </summary>
        private const float width = 118f;

        /// <summary>
        /// HP数字のSpriteの配列
        /// </summary>
        private Sprite[] spriteNumArray;    

        /// <summary>
        /// HP等の内部データ
        /// </summary>
        [SerializeField]
        private PawnStatusData allyStatusData;

        /// <summary>
        /// HPを保存しておく用
        /// </summary>
        [SerializeField]
        private int hp;

        /// <summary>
        /// スキルカウントを保存しておく用
        /// </summary>
        private int skillCount;

        /// <summary>
        /// スキルが使用可能かのフラグ
        /// </summary>
        private bool canUseSkill = false;

        /// <summary>
        /// デフォルト色
        /// </summary>
        private Color defaultColor = new Color(1, 1, 1);

        /// <summary>
        /// 死亡時の色
        /// </summary>
        private Color deadColor = new Color(0.5f, 0.5f, 0.5f);

        /// <summary>
        /// 現在の色を保存しておく用
        /// </summary>
        private Color nowColor;

        /// <summary>
        /// バフのタイマー表示をさせるためのタイマー
        /// </summary>
        private float buffTimer;

        /// <summary>
        /// バフのタイマー持続秒数
        /// </summary>
        [SerializeField]
        private float defaultBuffTimer = 1.0f;

        /// <summary>
        /// バフのindex
        /// </summary>
        private int buffIndex = 0;

        /// <summary>
        /// バフdebuffの表示フラグ
        /// </summary>
        private bool isBuffDisp = true;

        /// <summary>
        /// キャラが攻撃フェーズかどうか
        /// </summary>
        public bool isAttack { get; set; }

        /// <summary>
        /// ロングタップされているかのフラグ
        /// </summary>
        private bool isLongTap = false;

        /// <summary>
        /// バフの配列
        /// </summary>
        [SerializeField]
        private List<BuffStatusData> buff;

        /// <summary>
        /// デバフの配列
        /// </summary>
        [SerializeField]
        private List<DeBuffStatusData> debuff;

        /// <summary>
        /// キャラデフォルトアンカーPos
        /// </summary>
        private Vector3 defaultAnchoredPos = new Vector3();

        /// <summary>
        /// Anchored rest position of the thumbnail, taken in Awake. OnCompleteUnderAttack snaps the
        /// thumbnail back to it after each hit shake, so the shake always ends exactly at the
        /// layout position.
        /// </summary>
        private Vector3 defaultThumnailPos;

        /// <summary>
        /// キャラクター被弾エフェクト
        /// </summary>
        [SerializeField]
        private Transform SlashEffect;

        /// <summary>
        /// ガチャスキン用
        /// </summary>
        [SerializeField]
        private Sprite nextCharaImage;

        /// <summary>
        /// liquidationPoisonAndHeal()で前回何点ファクターがあったかを求めるために使用する
        /// </summary>
        public int PrevFactor = 0;

        // ガチャスキン用
        private string beforeCharaIconPath;
        /// <summary>
        /// Copy of charaIcon made by SwapCharacterAnimation. It keeps the old look and tumbles away
        /// while the real icon, already showing the new sprite, rises from below. It is destroyed
        /// in OnCompleteCharaUp.
        /// </summary>
        private GameObject beforeCharaIconObj;
        private GameObject beforeCharaImageObj;

        /// <summary>
        /// Runs before Start, so nothing here may read allyStatusData. VisivleSkillEffect(false)
        /// fits this rule because only its true path consults the data.
        /// </summary>
        void Awake()
        {
            // Makes sure the hit particle is not playing when the portrait first appears.
            if (hitEffect.isPlaying)
            {
                hitEffect.Stop();
            }

            // Digit sprites shared by SetHPNum and SetFactorNum. Both index this array by digit
            // value, so entry n must be the sprite for digit n and the array needs at least ten
            // entries.
            spriteNumArray = Resources.LoadAll<Sprite>("Puzzle/HPNum");
            hpAmountMaskTransform = hpAmountMask.GetComponent<RectTransform>();
            //effectの表示・非表示
            VisivleSkillEffect(false);

            // Rest position restored by OnCompleteUnderAttack after each shake tween.
            this.defaultThumnailPos = new Vector3(charaThumbnailObj.GetComponent<RectTransform>().anchoredPosition3D.x,
                                                  charaThumbnailObj.GetComponent<RectTransform>().anchoredPosition3D.y,
                                                  charaThumbnailObj.GetComponent<RectTransform>().anchoredPosition3D.z);
        }

        void Start()
        {
            // The controller looks up the ally by this component. ReSetStatus and
            // SwapCharacterAnimation repeat the same call to pick up new data.
            allyStatusData = puzzleCtrl.GetPawnData(this);

            // HPがマイナスならばキャラは戦闘に参加していないので、処理を行わない
            if (allyStatusData.maxHp <= 0)
            {
                // A maxHp of zero or less marks an empty slot. Deactivating stops Update and hides
                // the portrait, and IsExist reports false for the slot.
                gameObject.SetActive(false);
                return;
            }

            // Seeds the shown HP and the last drawn skill turn from the data. DrawSkill later
            // animates only when skillTurn differs from skillCount.
            hp = allyStatusData.hp;
            skillCount = allyStatusData.skillTurn;

            if (allyStatusData.imageIconPath != null)
            {
                // A null icon path keeps whatever sprite the prefab already shows. The same 120 ×
                // 134 size request is used in ReSetStatus and SwapCharacterAnimation.
                characterImage.sprite = DLImage.GetSprite(allyStatusData.imageIconPath, 120, 134);
            }
            characterImage.color = defaultColor;
            crossImage.gameObject.SetActive(false);
            // Sets the bar width directly, with no tween. For example, 600 of 1200 HP gives 118 ×
            // 0.5 = 59.
            hpAmountMaskTransform.sizeDelta = new Vector2((width * GetAmountValue(allyStatusData.maxHp, allyStatusData.hp)), hpAmountMaskTransform.sizeDelta.y);

            if (allyStatusData.skillMaxTurn == 0)
            {
                // A skillMaxTurn of 0 is drawn as a full gauge here, because GetAmountValue would
                // divide by zero and give NaN for 0/0 or infinity otherwise.
                skillAmount.fillAmount = 1f;
            }
            else
            {
                // A positive skillMaxTurn gives the charged fraction, so 2 of 4 turns fills half.
                // A negative one makes GetAmountValue return 0, which leaves the gauge empty.
                skillAmount.fillAmount = GetAmountValue(allyStatusData.skillMaxTurn, allyStatusData.skillTurn);
            }

            SetHPNum(allyStatusData.hp);
            // The factor is shown as a whole percentage: 1.25 becomes 125, and 0.004 rounds to 0.
            SetFactorNum(Mathf.RoundToInt(allyStatusData.factor * 100f));
            // Hidden at start. Update shows it through SetFactorActive once the factor rises above
            // zero.
            factorObj.SetActive(false);
            statusImage.enabled = false;

            // nowColor works as a once-only latch for the death handling in Update. Once it equals
            // deadColor, that block is skipped.
            nowColor = defaultColor;
            buffTimer = 0.0f;
            isAttack = false;

            // Wires the child named SkillTrigger. A tap tries the skill, a long press shows the
            // skill detail and sets isLongTap, and the release hides the detail again. Because of
            // that flag, OnClickSkill drops the next click after a long press.
            Transform skillTrigger = transform.FindChild("SkillTrigger");
            skillTrigger.GetComponent<Button>().onClick.AddListener(() => { OnClickSkill();});
            skillTrigger.GetComponent<LongTap>().onLongPress.AddListener((e) => { OnLongTap(); });
            skillTrigger.GetComponent<LongTap>().onLongPressUp.AddListener((e) => { OnLongTapUp(); });
        }

        /// <summary>
        /// バフデバフのアイコン設定をするメソッド
        /// </summary>
        private void SetBuffDebuffIcon()
        {
            buffStateImages = new Sprite[5];
            debuffStateImages = new Sprite[8];

            //バフ状態画像の設定
            buffStateImages[0] = Resources.Load<Sprite>("Puzzle/Buff/状態_攻撃力アップ");
            buffStateImages[1] = Resources.Load<Sprite>("Puzzle/Buff/状態_防御力アップ");
            buffStateImages[2] = Resources.Load<Sprite>("Puzzle/Buff/状態_回復力アップ");
            buffStateImages[3] = Resources.Load<Sprite>("Puzzle/Buff/状態_ダメージ軽減");
            buffStateImages[4] = Resources.Load<Sprite>("Puzzle/Buff/状態_徐々に回復png");

            //デバフ状態画像の設定
            debuffStateImages[0] = Resources.Load<Sprite>("Puzzle/Debuff/状態_攻撃力ダウン");
            debuffStateImages[1] = Resources.Load<Sprite>("Puzzle/Debuff/状態_防御力ダウン");
            debuffStateImages[2] = Resources.Load<Sprite>("Puzzle/Debuff/状態_回復力ダウン");
            debuffStateImages[3] = Resources.Load<Sprite>("Puzzle/Debuff/状態_毒");
            debuffStateImages[4] = Resources.Load<Sprite>("Puzzle/Debuff/状態_スキル封じ");
            debuffStateImages[5] = Resources.Load<Sprite>("Puzzle/Debuff/状態_麻痺");
            debuffStateImages[6] = Resources.Load<Sprite>("Puzzle/Debuff/状態_怪我");
            debuffStateImages[7] = Resources.Load<Sprite>("Puzzle/Debuff/状態_病気");

        }

        /// <summary>
        /// バフデバフの画像に未設定箇所がないかをチェックするメソッド
        /// </summary>
        /// <param name="sprites">バフデバフ画像のスプライト配列</param>
        /// <returns></returns>
        private int IsAllImageExist(Sprite[] sprites)
        {
            int excount = 0;
            for (excount = 0; excount < sprites.Length; excount++)
            {
                if (sprites[excount] == null)
                {
                    return excount;
                }

                GFTLog.I("sprite name:" + sprites[excount].name);
            }
            return excount;
        }
        void Update()
        {
            // Spins the aura at 20 degrees per second around the Y axis, scaled by frame time so
            // the speed does not depend on frame rate.
            effectImage.Rotate(0, Time.deltaTime * 20, 0);

            // bufdebufが存在している場合
            BufDebufChange();


            // 各状態の見た目更新
            if (!this.canUseSkill)
            {
                // スキルが溜まり切ってるかどうか
                if (this.IsSkillMax())
                {
                    // 無効/死亡してないか
                    if (this.allyStatusData.skillMaxTurn < 0 || this.IsDead())
                    {
                        this.tapImage.color = this.deadColor;
                    }
                    else
                    {
                        this.tapImage.color = this.defaultColor;
                        // canUseSkill turns true only here, once the gauge is full and the ally is
                        // alive. OnClickSkill refuses taps until then.
                        this.canUseSkill = true;
                    }
                }
            }
            else
            {
                if (this.allyStatusData.skillMaxTurn < 0 || this.IsDead())
                {
                    this.tapImage.color = this.deadColor;
                    // If the ally dies or the skill becomes disabled after it was ready, the tap
                    // image turns grey and the flag drops again.
                    this.canUseSkill = false;
                }
                else
                {
                    this.tapImage.color = this.defaultColor;
                }
            }

            // Checked after both branches, so a skill already used this turn overrides them. The
            // tap image stays grey every frame until ConsumeTurnEffect or ResetBuffDebuff clears
            // isUsedSkill.
            if (this.allyStatusData.isUsedSkill)
            {
                this.tapImage.color = this.deadColor;
                this.canUseSkill = false;
            }

            // 死んでいたら
            if (this.IsDead() && !nowColor.Equals(deadColor))
            {
                // Runs once per death. IsDead reads the shown hp, and nowColor is set to deadColor
                // just below, so later frames skip this block. The controller hears of the death
                // once, and both the data buffs and the shown buffs are cleared. ReSetStatus puts
                // nowColor back to defaultColor, which re-arms this check.
                AnimationWhenDead();
                characterImage.color = deadColor;
                nowColor = deadColor;
                puzzleCtrl.DecreaseAliveAllyCount(this);

                allyStatusData.ResetBuffDeBuff();
                this.UpdateBuffDebuff();
            }

            if(this.factorObj.activeSelf)
            {
                // The factor tween runs only while factorObj is already visible, and
                // SetFactorActive below shows it afterwards, so the first rise animates one frame
                // later. With PrevFactor 0 and factor 0.5, frame one only shows the object and
                // frame two tweens from 0 to 50. FactorAnim ignores equal values, so a steady
                // factor starts no tween.
                int factor = Mathf.RoundToInt(allyStatusData.factor * 100f);
                FactorAnim(PrevFactor, factor);
                PrevFactor = factor;
            }

            // When the factor drops to zero during an attack, hiding the object also resets
            // PrevFactor to 0, so the next appearance counts up from zero.
            SetFactorActive(allyStatusData.factor > 0);
            if (allyStatusData.curePoint > 0)
            {
                // A pending cure from the data is first shown against the shown hp, then applied
                // to the data, then cleared so it is not applied again next frame.
                CureHP(allyStatusData.curePoint);
                allyStatusData.CureHP(allyStatusData.curePoint);
                allyStatusData.curePoint = 0;
            }

            // Called every frame, but it returns at once unless skillTurn has changed since the
            // last draw.
            DrawSkill();
        }

        /// <summary>
        /// 戦闘データ再取得時に呼ばれる状態を戻すメソッド
        /// </summary>
        public void ReSetStatus()
        {
            // Re-reads the data after the controller rebuilds it. Unlike Start, it does not seed
            // hp directly; ReSetDraw copies hp from the data further down.
            allyStatusData = puzzleCtrl.GetPawnData(this);

            // HPがマイナスならばキャラは戦闘に参加していないので、処理を行わない
            if (allyStatusData.maxHp <= 0)
            {
                // Same empty-slot rule as Start: the portrait is deactivated and nothing else is
                // reset.
                gameObject.SetActive(false);
                return;
            }

            //effectの表示・非表示
            VisivleSkillEffect(false);

            if (allyStatusData.imageIconPath != null)
            {
                characterImage.sprite = DLImage.GetSprite(allyStatusData.imageIconPath, 120, 134);
            }
            characterImage.color = defaultColor;
            crossImage.gameObject.SetActive(false);

            // The display lists are refreshed first. ReSetDraw then sets the HP bar without a
            // tween, and redraws the skill gauge without a tween only if the turn count changed.
            UpdateBuffDebuff();
            ReSetDraw();

            // Cleared so Update decides again from the new data whether the skill is ready.
            canUseSkill = false;

            SetFactorNum(Mathf.RoundToInt(allyStatusData.factor * 100f));
            // If the factor was showing during an attack, this also moves the thumbnail back down
            // and resets PrevFactor.
            SetFactorActive(false);
            statusImage.enabled = false;

            // Resetting nowColor re-arms the death handling in Update for the new data.
            nowColor = defaultColor;
            buffTimer = 0.0f;
            isAttack = false;

        }

        /// <summary>
        /// bufdebufの配列を変更するメソッド
        /// </summary>
        public void UpdateBuffDebuff(bool isResetBuff = true, bool isResetDebuff = true)
        {
            // Each side is rebuilt from the data as a new List holding the same entries, so later
            // changes to the data lists do not show until this runs again. Passing false keeps
            // that side's current display list. A null or empty data list becomes an empty display
            // list, which lets BufDebufChange hide the icon.
            if(isResetBuff)
            {
                if (allyStatusData.buff != null && allyStatusData.buff.Count > 0)
                {
                    //バフデバフの配列を生成
                    buff = new List<BuffStatusData>(allyStatusData.buff);
                }
                else
                {
                    buff = new List<BuffStatusData>();
                }
            }
            if (isResetDebuff)
            {
                if (allyStatusData.debuff != null && allyStatusData.debuff.Count > 0)
                {
                    //バフデバフの配列を生成
                    debuff = new List<DeBuffStatusData>(allyStatusData.debuff);
                }
                else
                {
                    debuff = new List<DeBuffStatusData>();
                }
            }
        }

        /// <summary>
        /// Trims the display lists in place and keeps only the entries that are new or have more
        /// than one turn left. For example, non-new buffs with turns 1, 2 and 3 leave the ones with
        /// 2 and 3. The data lists are not touched, and BufDebufChange wraps buffIndex if it now
        /// runs past the shorter list.
        /// </summary>
        public void ReleaseBuffDebuff(bool isBuff = true, bool isDebuff = true)
        {
            if (isBuff && buff != null && buff.Count > 0)
            {
                List<BuffStatusData> tmp = new List<BuffStatusData>();
                foreach (BuffStatusData data in buff)
                {
                    if (data.isNew || data.turn > 1)
                    {
                        tmp.Add(data);
                    }
                }
                // Clear and AddRange keep the same list object, rather than assigning a new one.
                this.buff.Clear();
                this.buff.AddRange(tmp);
            }

            if (isDebuff && debuff != null && debuff.Count > 0)
            {
                List<DeBuffStatusData> tmp = new List<DeBuffStatusData>();
                foreach (DeBuffStatusData data in debuff)
                {
                    if (data.isNew || data.turn > 1)
                    {
                        tmp.Add(data);
                    }
                }
                this.debuff.Clear();
                this.debuff.AddRange(tmp);
            }
        }


        /// <summary>
        /// 攻撃エフェクトを発生させるメソッド
        /// </summary>
        public void StartSlashEffect()
        {
            // The slash is first parented to the thumbnail, so zero position and unit scale place
            // it on the portrait. It is then moved under the parent of the controller's hit-effect
            // group. SetParent keeps the world position by default, so the slash stays over the
            // portrait while living outside it.
            GameObject effectSlashGo = Instantiate(effectSlashObj);
            effectSlashGo.gameObject.transform.SetParent(charaThumbnailObj.transform);
            effectSlashGo.gameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectSlashGo.gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectSlashGo.gameObject.transform.SetParent(this.puzzleCtrl.groupHitEffect.transform.parent);
            effectSlashGo.gameObject.SetActive(true);
            effectSlashGo.gameObject.GetComponent<EffectSlash>().StartEffectSlashChara();
        }

        /// <summary>
        /// Tints the damage effect with the attacking pawn's attribute colour. Unlike the effect
        /// methods below, there is no check for an existing copy, so overlapping calls each spawn
        /// an object. The callback is passed to the effect unchanged.
        /// </summary>
        public void StartSkillDamageEffect(PawnStatusData pawn, System.Action callback = null)
        {
            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectDamageSkillNew"));
            // Naming the effect after this object keeps each ally's copy distinct under the shared
            // parent.
            effectObject.name = "EffectDamageSkill-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            // Moving the effect to this object's parent keeps its world position. The effect
            // therefore sits over the character but outside the character's own hierarchy.
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectDamageSkill>().StartCharaDamageSkillEffect(AttrColor.GetAttrColor(pawn.attr),callback);
        }

        public void StartParalysisEffect(System.Action callback = null)
        {
            // If a paralysis effect for this ally is already under the shared parent, the callback
            // runs at once and nothing is spawned, so callers waiting on the callback still
            // continue. The methods below use the same name check, each keyed by its own name
            // prefix.
            if (gameObject.transform.parent.FindChild("EffectParalysis-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            // The prefab is loaded from Resources on every call that spawns one.
            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectParalysisLightning"));
            effectObject.name = "EffectParalysis-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectParalysis>().PlayCharaParalysisAnimation(callback);
        }

        /// <summary>
        /// キャラの毒状態演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartPoisonEffect(System.Action callback = null)
        {
            // Finding a poison effect already named for this ally skips the spawn and runs the
            // callback at once.
            if (gameObject.transform.parent.FindChild("EffectPoison-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectPoison"));
            effectObject.name = "EffectPoison-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectPoison>().PlayCharaPoisonAnimation(callback);
        }

        /// <summary>
        /// キャラのステータスアップ演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartStatusUpEffect(System.Action callback = null)
        {
            // A status-up effect that is still present is logged, and the callback runs
            // immediately instead of spawning another.
            if (gameObject.transform.parent.FindChild("EffectStatusUp-" + gameObject.name) != null)
            {
                GFTLog.D("Chara StartStatusUpEffect Exist");

                if (callback != null)
                {
                    callback();
                }
                return;
            }
            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectStatusUp"));
            effectObject.name = "EffectStatusUp-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectStatusUp>().PlayCharaStatusUp(characterImage, callback);
        }

        /// <summary>
        /// キャラのステータスダウン演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartStatusDownEffect(System.Action callback = null)
        {
            // A status-down effect that is still present is logged and skipped in the same way,
            // and the callback runs immediately.
            if (gameObject.transform.parent.FindChild("EffectStatusDown-" + gameObject.name) != null)
            {
                GFTLog.D("Chara StartStatusDownEffect Exist");

                if (callback != null)
                {
                    callback();
                }
                return;
            }

            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectStatusDown"));
            effectObject.name = "EffectStatusDown-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectStatusDown>().PlayCharaStatusDown(characterImage, callback);
        }

        /// <summary>
        /// キャラの軽減演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartReductionEffect(System.Action callback = null)
        {
            
            // Only one reduction effect per ally is spawned at a time. While one exists, the
            // callback fires immediately.
            if (gameObject.transform.parent.FindChild("EffectReduction-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            // Spawns from the serialized effectReductionObj rather than from a Resources path.
            GameObject effectObject = Instantiate(effectReductionObj);
            effectObject.name = "EffectReduction-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            // The second assignment wins, so the effect starts 10 units above the portrait's
            // centre in this object's space before it is reparented.
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 10, 0);
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectReduction>().PlayCharaReduction(callback);
        }

        /// <summary>
        /// キャラのデバフ解除演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartDebuffReleaseEffect(System.Action callback = null)
        {
            
            // The debuff-release effect follows the same rule: a named copy that is still present
            // causes an immediate callback.
            if (gameObject.transform.parent.FindChild("EffectDebuffRelease-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectDebuffRelease"));
            effectObject.name = "EffectDebuffRelease-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            // The debuff-release prefab is driven through its EffectHeal component, so that prefab
            // must carry one.
            effectObject.GetComponent<EffectHeal>().PlayCharaHeal(callback);
        }

        /// <summary>
        /// キャラの回復演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartRecoveryEffect(System.Action callback = null)
        {
            
            if (gameObject.transform.parent.FindChild("EffectRecovery-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // Spawns from effectHealObj, raised 10 units like the reduction effect.
            GameObject effectObject = Instantiate(effectHealObj);
            effectObject.name = "EffectRecovery-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 10, 0);
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectHeal>().PlayCharaHeal(callback);
        }

        /// <summary>
        /// キャラの封印演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartRunChainEffect(System.Action callback = null)
        {
            
            if (gameObject.transform.parent.FindChild("EffectSeal-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            // Spawns the seal effect from effectRunChainObj, named with the EffectSeal- prefix,
            // and offsets it 10 units upward.
            GameObject effectObject = Instantiate(effectRunChainObj);
            effectObject.name = "EffectSeal-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 10, 0);
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectRunChain>().StartEffectSealChara(callback);
        }

        /// <summary>
        /// キャラの封印解除演出を生成するメソッド
        /// </summary>
        /// <param name="callback">演出終了後のコールバック</param>
        public void StartFadeChainEffect(System.Action callback = null)
        {
            
            if (gameObject.transform.parent.FindChild("EffectSeal-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }
            // The release effect comes from its own serialized prefab and is driven through
            // EffectFadeChain.
            GameObject effectObject = Instantiate(effectFadeChainObj);
            effectObject.name = "EffectSeal-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 10, 0);
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectFadeChain>().StartEffectSealChara(callback);
        }

        public void StartAttackDownEffect(System.Action callback = null)
        {
            // Attack-down effect with the same one-copy-per-ally name check. It receives
            // characterImage together with the callback.
            if (gameObject.transform.parent.FindChild("EffectAttackDown-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectAttackDown"));
            effectObject.name = "EffectAttackDown-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectAttackDown>().PlayCharaAttackDown(characterImage, callback);
        }

        /// <summary>
        /// Recovery-down effect with the same name check. It receives characterImage together with
        /// the callback.
        /// </summary>
        public void StartRecoveryDownEffect(System.Action callback = null)
        {
            if (gameObject.transform.parent.FindChild("EffectRecoveryDown-" + gameObject.name) != null)
            {
                if (callback != null)
                {
                    callback();
                }
                return;
            }

            GameObject effectObject = Instantiate(Resources.Load<GameObject>("Prefabs/Puzzle/Effect/EffectRecoveryDown"));
            effectObject.name = "EffectRecoveryDown-" + gameObject.name;
            effectObject.transform.SetParent(gameObject.transform);
            effectObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            effectObject.GetComponent<RectTransform>().localScale = Vector3.one;
            effectObject.transform.SetParent(gameObject.transform.parent);
            effectObject.GetComponent<EffectRecoveryDown>().PlayCharaRecoveryDown(characterImage, callback);
        }


        /// <summary>
        /// 状態異常の表示と、表示状態の切り替えを行うメソッド
        /// </summary>
        private void BufDebufChange()
        {
            // The timer counts down only while some buff or debuff is shown. With none, the icon
            // is hidden and the timer is left as it is, so a newly arriving entry shows on the
            // next frame if the timer had already run out.
            if ((buff != null && buff.Count > 0) || (debuff != null && debuff.Count > 0))
            {
                // A tick that only flips isBuffDisp, because its own side is empty, still resets
                // the timer. The other side's first icon therefore appears one interval later.
                this.buffTimer -= Time.deltaTime;

                //タイマーが0になった時
                if (this.buffTimer <= 0)
                {
                    //バフ表示中の場合
                    if (this.isBuffDisp)
                    {
                        // Buffs and debuffs take turns through one shared buffIndex. With buffs A
                        // and B and debuff C, the icon goes A, B, C, A, and each is held for
                        // defaultBuffTimer seconds.
                        if(this.buff != null && this.buff.Count > 0)
                        {
                            // The index can exceed the count when the list shrank since the last
                            // tick, so it is wrapped first.
                            if (this.buffIndex >= this.buff.Count)
                            {
                                this.buffIndex = 0;
                            }

                            // 各状態の見た目更新
                            if (this.buff[this.buffIndex].buffState.Equals(BuffState.STATUS_UP))
                            {
                                // STATUS_UP entries pick their sprite by target status. Other buff
                                // states use their BuffState value plus 2 as the index into
                                // buffStateImages.
                                this.statusImage.sprite = this.buffStateImages[(int)this.buff[this.buffIndex].targetStatus];
                            }
                            else
                            {
                                this.statusImage.sprite = this.buffStateImages[(int)this.buff[this.buffIndex].buffState + 2];
                            }
                            
                            ++this.buffIndex;

                            //debuffがあったら、debuffを表示させるフラグをtrueに。
                            if (this.buffIndex >= this.buff.Count)
                            {
                                this.buffIndex = 0;

                                if (this.debuff != null && this.debuff.Count > 0)
                                {
                                    // The display switches to debuffs only when there are some.
                                    // Otherwise the buff list keeps cycling.
                                    this.isBuffDisp = false;
                                }
                            }

                            //statusImage表示状態にセット
                            if (!this.statusImage.enabled)
                            {
                                this.statusImage.enabled = true;
                            }
                        }
                        else
                        {
                            //debuff表示フラグをtrueに。
                            this.isBuffDisp = false;
                        }
                    }
                    //DeBuff表示中の場合
                    else
                    {
                        if (this.debuff != null && this.debuff.Count > 0)
                        {
                            if (this.buffIndex >= this.debuff.Count)
                            {
                                this.buffIndex = 0;
                            }

                            // 各状態の見た目更新
                            if (this.debuff[this.buffIndex].debuffState.Equals(DeBuffState.STATUS_DOWN))
                            {
                                // Debuffs mirror the buff rule: STATUS_DOWN picks its sprite by
                                // target status, and other states use their DeBuffState value plus
                                // 2.
                                this.statusImage.sprite = this.debuffStateImages[(int)this.debuff[this.buffIndex].targetStatus];
                            }
                            else
                            {
                                this.statusImage.sprite = this.debuffStateImages[(int)this.debuff[this.buffIndex].debuffState + 2];
                            }

                            ++this.buffIndex;

                            if (this.buffIndex >= this.debuff.Count)
                            {
                                this.buffIndex = 0;

                                //buff表示フラグを変更
                                if (this.buff != null && this.buff.Count > 0)
                                {
                                    this.isBuffDisp = true;
                                }
                            }

                            //statusImage表示状態にセット
                            if (!this.statusImage.enabled)
                            {
                                this.statusImage.enabled = true;
                            }
                        }
                        else
                        {
                            //buff表示フラグをtrueに。
                            this.isBuffDisp = true;
                        }
                    }

                    //タイマーをリセット
                    this.buffTimer = this.defaultBuffTimer;
                }

            }
            //bufdebufが存在していない場合
            else
            {
                if (this.statusImage.enabled)
                {
                    // Hidden when both display lists are empty.
                    this.statusImage.enabled = false;
                }
            }
        }

        /// <summary>
        /// 攻撃を受けた時の処理を行うメソッド
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="isAnimation"></param>
        public void HitDamage(int damage, bool isAnimation = true)
        {
            // Zero or negative damage, and hits on an ally that is already dead, are ignored
            // before any effect plays.
            if (damage <= 0)
            {
                return;
            }

            if (IsDead())
            {
                return;
            }

            if (isAnimation)
            {
                // The particle is parented with worldPositionStays false, so it keeps its prefab
                // layout relative to the thumbnail.
                Transform effectSlash = Object.Instantiate(SlashEffect) as Transform;
                effectSlash.SetParent(charaThumbnailObj.transform, false);
                effectSlash.GetComponent<EffectSlashParticle>().Play();
            }

            UnderAttackEffect();
            // Only the shown hp drops, through DrawHP with the estimated damage. The data is not
            // touched here, and SyncHP later reconciles any gap with the data's real value.
            damageText.SetDamagelValue(damage);

            // 推定ダメージを使用する
            DrawHP(damage, true);
        }

        /// <summary>
        /// Applies the damage to the data first and then redraws from the data, so afterwards the
        /// shown HP and the data HP agree. Unlike HitDamage, zero damage is not filtered out and no
        /// slash particle plays.
        /// </summary>
        public void HitBombDamage(int damage)
        {
            if (IsDead())
            {
                return;
            }
            allyStatusData.HitDamage(damage);
            UnderAttackEffect();
            damageText.SetDamagelValue(damage);
            // ボンブオーブのダメージは推定でなく実際のダメージを入れるため、一緒にしておくアニメーションに合わせてHPを更新をすると終わるタイミングが合わなくなってしまう。
            DrawHP();
        }

        /// <summary>
        /// 回復した場合の処理を行うメソッド
        /// </summary>
        /// <param name="curePoint"></param>
        public void CureHP(int curePoint)
        {
            // Heals only the shown hp, capped at maxHp by FluctuationHP. Update calls this for a
            // pending cure before applying the same amount to the data.
            if (curePoint <= 0)
            {
                return;
            }

            if (IsDead())
            {
                return;
            }

            damageText.SetHealValue(curePoint);
            DrawHP(curePoint, false);
        }

        /// <summary>
        /// ダメージ演出の一時停止を行う
        /// </summary>
        public void PauseDamage()
        {
            GFTLog.D("Chara " + this.name + " PauseDamage");
            this.damageText.Pause();
        }

        /// <summary>
        /// ダメージ演出の再開を行う
        /// </summary>
        public void ResumeDamage()
        {
            GFTLog.D("Chara " + this.name + " ResumeDamage");
            this.damageText.Resume();
        }

        /// <summary>
        /// プレイヤーのHPとキャラのHPを同期させる
        /// </summary>
        public void SyncHP()
        {
            // Copies the data HP into the shown hp and tweens the bar to it. This settles any gap
            // left by the estimated damage and heal calls.
            DrawHP();
        }

        /// <summary>
        /// 死亡したかどうかを教えてくれるメソッド
        /// </summary>
        /// <returns></returns>
        public bool IsDead()
        {
            // Reads the shown hp, not the data. An ally counts as dead as soon as estimated damage
            // empties the bar, even if the data still holds HP.
            return hp <= 0;
        }

        public bool IsExist()
        {
            // False when no data has been fetched yet, or when the slot is empty (maxHp of zero or
            // less).
            return (this.allyStatusData != null && this.allyStatusData.maxHp > 0);
        }

        /// <summary>
        /// 死んだときのアニメーションを行うメソッド
        /// </summary>
        private void AnimationWhenDead()
        {
            // The cross grows in from a 1.5 × 1.0 scale to its set scale while fading from
            // transparent to opaque over 0.5 s. The alpha tween calls UpdateCrossAlpha by name on
            // this object, so renaming that method stops the fade.
            crossImage.gameObject.SetActive(true);
            iTween.ScaleFrom(crossImage.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, 1.5f, Constants.ITWEEN_PARAM_Y, 1.0f, Constants.ITWEEN_PARAM_TIME, 0.5f));
            iTween.ValueTo(crossImage.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, 0f, Constants.ITWEEN_PARAM_TO, 1f, Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "UpdateCrossAlpha", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
        }

        /// <summary>
        /// アルファ値を更新するメソッド
        /// </summary>
        /// <param name="value"></param>
        public void UpdateCrossAlpha(float value)
        {
            // Forces the cross to white with the tweened alpha, replacing any tint set in the
            // editor.
            Color color = new Color(1, 1, 1, value);
            crossImage.color = color;
        }

        /// <summary>
        /// ターンが経過したときの処理を行う
        /// </summary>
        public void ConsumeTurnEffect(bool isBuff = true, bool isDebuff = true)
        {
            // プレイヤーのキャラクターのスキル使用フラグをリセット
            this.allyStatusData.isUsedSkill = false;

            // バフデバフの削減
            this.allyStatusData.DeleteBuffAndDeBuff(isBuff, isDebuff);

            // ファクターの初期化
            this.allyStatusData.ResetFactor();
        }

        /// <summary>
        /// バフデバフを無効化する            
        /// </summary>
        public void ResetBuffDebuff()
        {
            // Clears the used-skill mark, so Update no longer greys the tap image for that reason.
            // Unlike ConsumeTurnEffect, it also refreshes the display lists at once.
            this.allyStatusData.isUsedSkill = false;
            this.allyStatusData.ResetBuffDeBuff();
            this.UpdateBuffDebuff();
        }

        /// <summary>
        /// 毒の処理と回復の処理
        /// </summary>
        public void LiquidationPoisonAndHeal()
        {
            // Checks the data's own death state, unlike IsDead here, which reads the shown hp. The
            // gradual heal is settled before poison, then the sphere heal turn, all inside the
            // data. The display overloads GraduallyHeal(int) and HitPoisonDamage(int) move the
            // shown hp separately.
            if(this.allyStatusData.IsDead())
            {
                return;
            }

            // 回復を見る
            if (this.allyStatusData.IsExistBuffState(BuffState.GRADUALLY_HEAL))
            {
                GraduallyHeal();
            }

            // 毒を見る
            if (this.allyStatusData.IsExistDebuffState(DeBuffState.POISON))
            {
                HitPoisonDamage();
            }

            // 聖玉の回復が残っているかを見る
            SphereHealTurn();
        }

        private void HitPoisonDamage()
        {
            allyStatusData.HitPoisonDamage();
        }

        /// <summary>
        /// 毒のダメージを受けた場合の処理を行うメソッド
        /// </summary>
        /// <param name="poisonDamage"></param>
        public void HitPoisonDamage(int poisonDamage)
        {
            // Zero or negative amounts are ignored. Unlike HitDamage, there is no shake and no
            // death check, and only the shown hp drops, floored at 0.
            if (poisonDamage <= 0)
            {
                return;
            }

            damageText.SetDamagelValue(poisonDamage);
            DrawHP(poisonDamage, true);
        }

        /// <summary>
        /// 徐々に回復処理を行う
        /// </summary>
        private void GraduallyHeal()
        {
            allyStatusData.CureGraduallyHeal();
        }

        /// <summary>
        /// 徐々に回復の回復表示処理を行う
        /// </summary>
        public void GraduallyHeal(int curePoint)
        {
            // Same display path as CureHP, except that it does not skip a dead ally.
            if (curePoint <= 0)
            {
                return;
            }

            damageText.SetHealValue(curePoint);
            DrawHP(curePoint, false);
        }

        /// <summary>
        /// 聖玉の回復のターン処理を行う
        /// </summary>
        private void SphereHealTurn()
        {
            allyStatusData.CureSphereHealTurn();
        }

        /// <summary>
        /// true：スキルエフェクト表示, false：スキルエフェクト非表示
        /// </summary>
        /// <param name="visiblity"></param>
        public void VisivleSkillEffect(bool visiblity)
        {
            // A request to show is refused, leaving the current state as it was, while the gauge
            // is not full, the skill is sealed or the ally is paralysed. Hiding is never refused.
            // The frame, every Image under the aura and the tap image switch together.
            if(visiblity)
            {
                // スキルが溜まっていないなら表示させない
                if (!IsSkillMax())
                {
                    return;
                }

                // スキル封印状態なら表示させない
                if (allyStatusData.sealedSkillTurn > 0)
                {
                    return;
                }

                // 麻痺状態なら表示させない
                if (allyStatusData.IsExistDebuffState(DeBuffState.PARALYSIS))
                {
                    return;
                }
            }

            frameImage.enabled = visiblity;

            VisivleAuraEffect(visiblity);
            tapImage.enabled = visiblity;
        }

        /// <summary>
        /// skillImageの表示・非表示にかかわらずコール
        /// </summary>
        /// <param name="color"></param>
        private void ChangeSkillEffectColor(Color color)
        {
            SetColorAuraEffect(color);

            tapImage.color = color;
        }

        private void VisivleAuraEffect(bool visiblity)
        {
            // GetComponentsInChildren also returns an Image on effectImage itself, and skips
            // inactive children.
            Image[] imgs = effectImage.GetComponentsInChildren<Image>();
            imgs.ToList().ForEach(img => {
                img.enabled = visiblity;
            });
        }

        private void SetColorAuraEffect(Color color)
        {
            Image[] imgs = effectImage.GetComponentsInChildren<Image>();
            imgs.ToList().ForEach(img =>
            {
                img.color = color;
            });
        }

        /// <summary>
        /// スキルがタップされたときの動作を行う場所
        /// </summary>
        public void OnClickSkill()
        {
            // The click that follows a long press is swallowed once, and the flag is cleared.
            if (isLongTap)
            {
                isLongTap = false;
                return;
            }

            if (IsDead())
            {
                return;
            }

            // The ally must then be alive, marked ready by Update, not sealed and not paralysed.
            // These match the conditions VisivleSkillEffect checks before showing the effect.
            if (canUseSkill == false)
            {
                return;
            }

            // スキル封印状態
            if (allyStatusData.sealedSkillTurn > 0)
            {
                return;
            }

            // 麻痺状態なら使用させない
            if (allyStatusData.IsExistDebuffState(DeBuffState.PARALYSIS))
            {
                return;
            }

            // The controller decides what follows. DoneUseSkill is the method on this side that
            // marks the skill as spent.
            puzzleCtrl.ActSkill(this);
        }

        /// <summary>
        /// longTap時の処理
        /// </summary>
        public void OnLongTap()
        {
            // Setting the flag first makes the click that arrives after this press a no-op in
            // OnClickSkill.
            isLongTap = true;
            puzzleCtrl.ShowSkillDetail(this.allyStatusData);
        }

        public void OnLongTapUp()
        {
            puzzleCtrl.HideSkillDetail();
        }

        public void DoneUseSkill()
        {
            // Sets isUsedSkill, so Update keeps the tap image grey until a turn passes. It then
            // empties the gauge with an animated DrawSkill, which draws because skillTurn becomes
            // 0 and now differs from a charged skillCount. Finally it refreshes the display buff
            // lists from the data.
            this.allyStatusData.isUsedSkill = true;
            this.canUseSkill = false;
            this.VisivleSkillEffect(false);

            allyStatusData.skillTurn = 0;
            DrawSkill();

            this.UpdateBuffDebuff();
        }

        public bool IsSkillMax()
        {
            // Ready when skillTurn has reached skillMaxTurn and skillMaxTurn is not negative. Max
            // 3 with turn 3 is ready, max 0 is ready at once, and max -1 is never ready.
            return allyStatusData.skillTurn >= allyStatusData.skillMaxTurn && !(allyStatusData.skillMaxTurn < 0);
        }

        public void SetFactorActive(bool isActive)
        {
            // 変化が起きないなら実行しない
            if (factorObj.activeSelf == isActive)
            {
                // Update calls this every frame, so returning early when nothing changes keeps the
                // thumbnail move below from repeating.
                return;
            }

            factorObj.SetActive(isActive);

            // 数値が無いなら攻撃状態オフ
            if (factorObj.activeSelf.Equals(false) && isAttack)
            {
                // Leaving the attack state resets PrevFactor, so the next factor counts up from 0,
                // and moves the thumbnail back down.
                this.PrevFactor = 0;
                isAttack = false;

                CharacterThumbnailScale(false);
            }

            // 数値があるなら攻撃状態オン
            else if (factorObj.activeSelf.Equals(true) && !isAttack)
            {
                // Entering the attack state moves the thumbnail up. The isAttack guards keep each
                // up move paired with one down move.
                isAttack = true;
                CharacterThumbnailScale(true);
            }
        }

        /// <summary>
        /// 表示するHP数値をセットするメソッド
        /// </summary>
        /// <param name="num"></param>
        private void SetHPNum(int num)
        {
            // Digits are written from the ones place into hpNumImages[0] upward. 345 with four
            // images gives [0]=5, [1]=4, [2]=3, and [3] is hidden. num must not be negative,
            // because a minus sign would not parse as a digit.
            string s = num.ToString();
            int sLen = s.Length;

            // hpNumImagesのサイズを超えたら9x9
            if (sLen > hpNumImages.Length)
            {
                foreach (Image img in hpNumImages)
                {
                    // Too many digits shows 9 in every slot, so 12345 with four slots shows 9999.
                    // The enabled flags are left as they were.
                    img.sprite = spriteNumArray[9];
                }
            }
            else
            {
                int ex = 0;
                for (int i = sLen - 1; i >= 0; i--)
                {
                    int numIndex = int.Parse(s[i].ToString());
                    hpNumImages[ex].sprite = spriteNumArray[numIndex];
                    hpNumImages[ex].enabled = true;
                    ex++;
                }

                for (int i = ex; i < hpNumImages.Length; i++)
                {
                    // Unused higher slots are reset to the 0 sprite and hidden, so a shorter
                    // number leaves no stale digits.
                    hpNumImages[i].sprite = spriteNumArray[0];
                    hpNumImages[i].enabled = false;
                }
            }
        }

        private void FactorAnim(int fromValue, int toValue)
        {
            if (fromValue == toValue)
            {
                return;
            }

            // Stops earlier tweens on factorObj, so a new change does not fight one that is still
            // running.
            iTween.Stop(factorObj);

            // Counts the shown number from fromValue to toValue over 0.5 s through
            // FactorAnimUpdate, which iTween calls by name on this object.
            iTween.ValueTo(factorObj, iTween.Hash(Constants.ITWEEN_PARAM_FROM, fromValue, Constants.ITWEEN_PARAM_TO, toValue, Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "FactorAnimUpdate", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

            // 下から上を通る挙動を行う
            iTween.MoveTo(factorObj, iTween.Hash(Constants.ITWEEN_PARAM_Y, 70f, Constants.ITWEEN_PARAM_TIME, 0.25f, Constants.ITWEEN_PARAM_IS_LOCAL, true, Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInOutCubic, Constants.ITWEEN_PARAM_ON_COMPLETE, new System.Action<object>((obj) => {
                // After rising to local y 70 in 0.25 s, the number settles at local y 60, so it
                // hops each time it changes.
                iTween.MoveTo(factorObj, iTween.Hash(Constants.ITWEEN_PARAM_Y, 60f, Constants.ITWEEN_PARAM_TIME, 0.25f, Constants.ITWEEN_PARAM_IS_LOCAL, true, Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInOutCubic));

            }), Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));

            // 拡大縮小を行う
            iTween.ScaleTo(factorObj, iTween.Hash(Constants.ITWEEN_PARAM_X, 1.2f, Constants.ITWEEN_PARAM_Y, 1.2f, Constants.ITWEEN_PARAM_TIME, 0.4f, Constants.ITWEEN_PARAM_IS_LOCAL, true, Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInOutCubic, Constants.ITWEEN_PARAM_ON_COMPLETE, new System.Action<object>((obj) => {
                // Grows to 1.2 over 0.4 s, then returns to 1.0 in 0.1 s.
                iTween.ScaleTo(factorObj, iTween.Hash(Constants.ITWEEN_PARAM_X, 1.0f, Constants.ITWEEN_PARAM_Y, 1.0f, Constants.ITWEEN_PARAM_TIME, 0.1f, Constants.ITWEEN_PARAM_IS_LOCAL, true, Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInOutCubic));
            }), Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }

        private void FactorAnimUpdate(int value)
        {
            SetFactorNum(value);
        }

        /// <summary>
        /// 数字が画像で表示されたものを、表示するメソッド
        /// </summary>
        /// <param name="num"></param>
        private void SetFactorNum(int num)
        {
            // Same digit layout as SetHPNum, over factorNumImages. 125 with three slots puts 5, 2
            // and 1 from slot 0 upward. The value fed in is factor × 100, rounded.
            string s = num.ToString();
            int sLen = s.Length;

            // factorNumImagesのサイズを超えたら9x9
            if (sLen > factorNumImages.Length)
            {
                foreach (Image img in factorNumImages)
                {
                    img.sprite = spriteNumArray[9];
                }
            }
            else
            {
                int ex = 0;
                for (int i = sLen - 1; i >= 0; i--)
                {
                    int numIndex = int.Parse(s[i].ToString());
                    factorNumImages[ex].sprite = spriteNumArray[numIndex];
                    factorNumImages[ex].enabled = true;
                    ex++;
                }

                for (int i = ex; i < factorNumImages.Length; i++)
                {
                    factorNumImages[i].sprite = spriteNumArray[0];
                    factorNumImages[i].enabled = false;
                }
            }
        }

        /// <summary>
        /// HP表示に使用する割合を求めたメソッド
        /// </summary>
        /// <param name="maxValue"></param>
        /// <param name="nowValue"></param>
        /// <returns></returns>
        private float GetAmountValue(int maxValue, int nowValue)
        {
            // A negative maximum gives 0. A zero maximum is not caught here and yields infinity or
            // NaN; Start checks skillMaxTurn for 0 before calling.
            if (maxValue < 0)
            {
                return 0;
            }
            // No clamping is done, so hp 1500 of 1000 returns 1.5 and widens the bar past width.
            return ((float)nowValue / (float)maxValue);
        }

        /// <summary>
        /// HPを再描画するメソッド
        /// </summary>
        /// <param name="isAnimation"></param>
        private void DrawHP(bool isAnimation = true)
        {
            // Overwrites the shown hp with the data's value. This is how estimated damage and
            // heals get reconciled with the data.
            hp = allyStatusData.hp;
            float amountValue = GetAmountValue(allyStatusData.maxHp, allyStatusData.hp);
            SetHPNum(allyStatusData.hp);

            if (isAnimation)
            {
                // The number updates at once, while the bar tweens over 0.5 s from its current
                // width through DrawHPAnimation, called by name.
                float from = hpAmountMaskTransform.sizeDelta.x;
                float to = (width * amountValue);
                iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to, Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "DrawHPAnimation", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
            }
            else
            {
                hpAmountMaskTransform.sizeDelta = new Vector2((width * amountValue), hpAmountMaskTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// HPを再描画するメソッド
        /// </summary>
        /// <param name="point"></param>
        /// <param name="isDamage"></param>
        /// <param name="isAnimation"></param>
        private void DrawHP(int point, bool isDamage, bool isAnimation = true)
        {
            // Changes only the shown hp, clamped by FluctuationHP, and draws from it. The data HP
            // is left untouched.
            FluctuationHP(isDamage, point);
            float amountValue = GetAmountValue(allyStatusData.maxHp, hp);
            SetHPNum(hp);

            if (isAnimation)
            {
                float from = hpAmountMaskTransform.sizeDelta.x;
                float to = (width * amountValue);
                iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to, Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "DrawHPAnimation", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
            }
            else
            {
                hpAmountMaskTransform.sizeDelta = new Vector2((width * amountValue), hpAmountMaskTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// HPを増減させるメソッド
        /// </summary>
        /// <param name="isDecrease"></param>
        /// <param name="point"></param>
        private void FluctuationHP(bool isDecrease, int point)
        {
            if (isDecrease)
            {
                // Clamps to the range 0 to maxHp. hp 50 hit for 80 becomes 0, and hp 900 of 1000
                // healed by 300 becomes 1000.
                if (hp - point < 0)
                {
                    hp = 0;
                }
                else
                {
                    hp -= point;
                }
            }
            else
            {
                if (hp + point > allyStatusData.maxHp)
                {
                    hp = allyStatusData.maxHp;
                }
                else
                {
                    hp += point;
                }
            }
        }                

        /// <summary>
        /// HPをアニメーションさせるメソッド
        /// </summary>
        /// <param name="value"></param>
        public void DrawHPAnimation(float value)
        {
            hpAmountMaskTransform.sizeDelta = new Vector2(value, hpAmountMaskTransform.sizeDelta.y);
        }

        /// <summary>
        /// スキルを再描画するメソッド
        /// </summary>
        /// <param name="isAnimation"></param>
        private void DrawSkill(bool isAnimation = true)
        {
            // Skips when the turn count has not changed since the last draw, which keeps Update's
            // per-frame call from restarting the tween.
            if (skillCount == allyStatusData.skillTurn)
            {
                return;
            }

            skillCount = allyStatusData.skillTurn;
            float amountValue = GetAmountValue(allyStatusData.skillMaxTurn, allyStatusData.skillTurn);

            if (isAnimation)
            {
                float from = skillAmount.fillAmount;
                float to = amountValue;
                // Animated draws end in OnCompleteDraw, which may show the skill effect. The
                // non-animated branch has no such step, so ReSetDraw does not show the effect this
                // way.
                iTween.ValueTo(gameObject, iTween.Hash(Constants.ITWEEN_PARAM_FROM, from, Constants.ITWEEN_PARAM_TO, to, Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_UPDATE, "DrawSkillAnimation", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDraw", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
            }
            else
            {
                skillAmount.fillAmount = amountValue;
            }
        }

        /// <summary>
        /// スキルをアニメーションさせるメソッド
        /// </summary>
        /// <param name="value"></param>
        public void DrawSkillAnimation(float value)
        {
            skillAmount.fillAmount = value;
        }

        public void OnCompleteDraw()
        {
            // 戦闘中、スキルがチャージされたらvisivleSkillEffectをtrueにする
            if (this.puzzleCtrl.GameData.GetState() == State.READY && skillAmount.fillAmount >= 1f)
            {
                // Shows the effect only when the game state is READY and the gauge reached 1 after
                // the tween. VisivleSkillEffect still refuses if the skill is sealed or the ally
                // is paralysed.
                VisivleSkillEffect(true);
            }
        }

        public void ReSetDraw()
        {
            // Both redraws skip their tweens. DrawHP copies hp from the data, and DrawSkill acts
            // only if the turn count changed.
            DrawHP(false);
            DrawSkill(false);
        }

        /// <summary>
        /// パズル終了時またはキャラカット時はfalse、キャラ攻撃時はtrueを渡す
        /// </summary>
        /// <param name="isAttack"></param>
        private void CharacterThumbnailScale(bool isAttack)
        {
            // Moves the thumbnail 0.1 world units up or down over 0.5 s, starting from its current
            // position. Repeated calls in the same direction would add up, so SetFactorActive
            // keeps them paired.
            float moveValue = 0.1f;
            float maxScale = 1.5f;
            float time = 0.5f;

            Vector3 originPos = charaThumbnailObj.transform.position;

            // 攻撃フェーズに入ったときは上へ、解除したときは下へ移動する
            if (isAttack)
            {
                iTween.MoveTo(charaThumbnailObj, iTween.Hash(Constants.ITWEEN_PARAM_X, originPos.x, Constants.ITWEEN_PARAM_Y, originPos.y + moveValue, Constants.ITWEEN_PARAM_TIME, time));
            }
            else
            {
                iTween.MoveTo(charaThumbnailObj, iTween.Hash(Constants.ITWEEN_PARAM_X, originPos.x, Constants.ITWEEN_PARAM_Y, originPos.y - moveValue, Constants.ITWEEN_PARAM_TIME, time));
            }
        }

        /// <summary>
        /// 被ダメージのエフェクトを表示させるメソッド
        /// </summary>
        private void UnderAttackEffect()
        {
            Vector3 originPos = charaThumbnailObj.transform.position;
            // Builds a 15-point shake path. Indices 0 to 13 alternate 0.2 world units left (even)
            // and right (odd) of the start, and index 14 returns to the start; the whole path runs
            // in 0.5 s.
            Vector3[] path = new Vector3[15];
            for (int i = 0; i < path.Length - 1; i++)
            {
                float val = 0;
                float move = 0.2f;

                if (i % 2 == 0)
                {
                    val = -move;
                }
                else
                {
                    val = move;
                }
                path[i] = new Vector3(originPos.x + val, originPos.y, originPos.z);
            }
            path[path.Length - 1] = new Vector3(originPos.x, originPos.y, originPos.z);

            iTween.MoveTo(charaThumbnailObj, iTween.Hash(Constants.ITWEEN_PARAM_PATH, path, Constants.ITWEEN_PARAM_TIME, 0.5f, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteUnderAttack", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }

        /// <summary>
        /// 被ダメージのアニメーションが終了した時に行われるメソッド
        /// </summary>
        private void OnCompleteUnderAttack()
        {
            // Restores the anchored position taken in Awake, rather than the world position where
            // the shake started.
            charaThumbnailObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(defaultThumnailPos.x, defaultThumnailPos.y, defaultThumnailPos.z);
        }

        /// <summary>
        /// 天井ガチャ用
        /// ガチャ演出の時のみ呼ばれる
        /// </summary>
        public void SwapCharacterAnimation()
        {
            // The old icon path is saved before ReSetStatus replaces the data, so
            // OnCompleteCharaUp can release that image after the swap.
            beforeCharaIconPath = allyStatusData.imageIconPath;
            // Reads the controller's new data without storing it. allyStatusData still holds the
            // old pawn until OnCompleteCharaUp calls ReSetStatus.
            string path = puzzleCtrl.GetPawnData(this).imageIconPath;
            Sprite sprite = DLImage.GetSprite(path, 120, 134);

            defaultAnchoredPos = charaIcon.GetComponent<RectTransform>().anchoredPosition3D;
            Vector3 defaultPos = charaIcon.gameObject.transform.position;

            // 複製
            beforeCharaIconObj = Instantiate(charaIcon) as GameObject;
            // The copy is made before the sprite changes below, so it keeps the old look. Sibling
            // index 1 places it just after the thumbnail's first child in draw order.
            beforeCharaIconObj.transform.SetParent(charaThumbnailObj.transform);
            beforeCharaIconObj.transform.SetSiblingIndex(1);
            beforeCharaIconObj.GetComponent<RectTransform>().anchoredPosition3D = this.defaultAnchoredPos;
            beforeCharaIconObj.transform.localScale = Vector3.one;

            characterImage.color = defaultColor;
            characterImage.sprite = sprite;
            crossImage.gameObject.SetActive(false);

            Vector3 downPos = new Vector3(defaultAnchoredPos.x, defaultAnchoredPos.y - 300, defaultAnchoredPos.z);
            // The real icon now shows the new sprite, but it starts 300 units below its rest
            // position.
            charaIcon.GetComponent<RectTransform>().anchoredPosition3D = downPos;


            // The copy tilts 30 degrees in 0.5 s and then falls 2 world units over 2 s. On
            // landing, OnCompleteCharaFall raises the real icon to its original world y over 1 s,
            // and OnCompleteCharaUp finishes the swap.
            iTween.RotateTo(beforeCharaIconObj, iTween.Hash(Constants.ITWEEN_PARAM_Z, 30f, Constants.ITWEEN_PARAM_TIME, 0.5f));
            iTween.MoveTo(this.beforeCharaIconObj, iTween.Hash(Constants.ITWEEN_PARAM_Y, beforeCharaIconObj.transform.position.y - 2.0f, Constants.ITWEEN_PARAM_TIME, 2.0f, Constants.ITWEEN_PARAM_DELAY, 0.5f, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteCharaFall", Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, defaultPos.y, Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));
        }
        public void OnCompleteCharaFall(float posY)
        {
            // posY is the world y of the icon, captured before it was moved down.
            iTween.MoveTo(charaIcon, iTween.Hash(Constants.ITWEEN_PARAM_Y, posY, Constants.ITWEEN_PARAM_TIME, 1.0f, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteCharaUp", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
        }
        public void OnCompleteCharaUp()
        {
            // ReSetStatus reloads the new data, including the new sprite, and redraws without
            // tweens. Only then is the icon snapped to its anchored rest position and the old copy
            // destroyed.
            ReSetStatus();
            charaIcon.GetComponent<RectTransform>().anchoredPosition3D = this.defaultAnchoredPos;

            DLImage.ReleaseImage(this.beforeCharaIconPath);
            Destroy(beforeCharaIconObj);
            Destroy(beforeCharaImageObj);
        }
    }
}
