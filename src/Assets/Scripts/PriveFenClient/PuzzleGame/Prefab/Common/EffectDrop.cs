/*
 * Plays a drop-reward animation on a UI canvas: coins or one item fade in, fall or pause, then fly
 * to a point near a target object and are destroyed as they arrive. PlayGold and PlayItem clone
 * hidden template objects, queue every clone, and chain iTween tweens whose completion callbacks
 * move each clone on: OnCompleteDropCoin or OnCompleteDropItem, then OnCompleteCollect.
 * OnCompleteCollect destroys clones in queue order, runs the caller's callback on the first
 * arrival, and stops the coin particle when the queue empties, after which Update destroys this
 * whole object. Clones use the anchor positions Start records, so a Play call made before Start
 * has run places them at the zero default.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using System.Collections;
using System;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class EffectDrop : MonoBehaviour
    {
        // コインの最大数
        private const int CoinCount = 50;
        [SerializeField]
        private GameObject objCoin = null;
        [SerializeField]
        private GameObject objItem = null;
        /// <summary>
        /// Played at nextCoinPos as each coin lands; it is stopped at the last arrival, which is
        /// the signal Update waits for before destroying this object.
        /// </summary>
        [SerializeField]
        private ParticleSystem particleAddCoin = null;
        /// <summary>
        /// Flight targets set by the Play calls but read later by the completion callbacks, so a
        /// second Play call before earlier clones arrive also redirects them.
        /// </summary>
        private Vector3 nextCoinPos = new Vector3();
        private Vector3 nextItemPos = new Vector3();
        // CSVからのロード
        private Sprite[] spriteOrbs = new Sprite[6];
        private Sprite[] spriteSpheres = new Sprite[7];
        private Sprite spriteCrystal = null;
        private Enemy enemy = null;
        private Vector3 defaultCoinAnchoredPos = new Vector3();
        private Vector3 defaultItemAnchoredPos = new Vector3();
        /// <summary>
        /// Holds every clone from both Play methods in creation order; OnCompleteCollect removes
        /// one per arrival, and an empty queue marks the end of the effect.
        /// </summary>
        private Queue<GameObject> objQueue = new Queue<GameObject>();
        private Action callback = null;
        /// <summary>
        /// Makes the callback run once, on the first arrival only; PlayGold resets it, PlayItem
        /// does not.
        /// </summary>
        private bool isCountStart = false;
        private bool isParticlePlayed = false;
        private Color transparencyColor = new Color(1f, 1f, 1f, 0f);
        private Color defaultColor = new Color(1f, 1f, 1f, 1f);
        /// <summary>
        /// Keyed by SphereInfo.GroupId; an id outside 1 to 7 makes the lookup in PlayItem throw
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> sphereImageDictonary = new Dictionary<int, string>() {
            {1, "sphere_statusup"},
            {2, "sphere_debuffresist"},
            {3, "sphere_debuff"},
            {4, "sphere_recovery"},
            {5, "sphere_damageup"},
            {6, "sphere_reduction"},
            {7, "sphere_piececount"},
        };
        /// <summary>
        /// sizeDelta given to the item clone per bonus type; CRYSTAL, COUPON and NONE map to a zero
        /// size, and a type missing from this table throws on lookup.
        /// </summary>
        private Dictionary<BonusType, Vector2> imageSizeDictionary = new Dictionary<BonusType, Vector2>() {
            { BonusType.CRYSTAL, new Vector2() },
            { BonusType.GOLD, new Vector2(32f, 32f) },
            { BonusType.PAWN, new Vector2(98f, 106f) },
            { BonusType.SPHERE, new Vector2(110f, 110f) },
            { BonusType.COUPON, new Vector2() },
            { BonusType.NONE, new Vector2() },
        };
        // Masterデータから取得する
        private string crystalImageDir = string.Empty;
        private string couponImageDir = string.Empty;

        void Start()
        {
            // 初期化
            this.objCoin.SetActive(false);
            // Templates are made fully transparent so that clones start invisible and only appear
            // through the fade-in tween.
            this.objCoin.GetComponent<Image>().color = this.transparencyColor;
            this.objItem.SetActive(false);
            this.objItem.GetComponent<Image>().color = this.transparencyColor;
            if (this.particleAddCoin.isPlaying)
            {
                this.particleAddCoin.Stop();
            }
            this.particleAddCoin.gameObject.SetActive(false);
            // Stored so that every clone starts at the template's spot even after earlier clones
            // have moved away.
            this.defaultCoinAnchoredPos = this.objCoin.GetComponent<RectTransform>().anchoredPosition3D;
            this.defaultItemAnchoredPos = this.objItem.GetComponent<RectTransform>().anchoredPosition3D;
        }

        private void Update()
        {
            // isParticlePlayed is only set when the queue empties while the particle is playing,
            // so an item-only drop never reaches this self-destroy.
            if (this.isParticlePlayed && this.particleAddCoin.isStopped)
            {
                // パーティクル終了
                this.particleAddCoin.gameObject.SetActive(false);
                // 自身を削除
                Destroy(this.gameObject);
            }
        }

        public void PlayGold(Enemy enemy, GameObject targetObj, Action callback = null)
        {
            this.callback = callback;
            this.isCountStart = false;
            this.enemy = enemy;
            // Collection point sits 2 units left of and 0.2 below the target; a target at (3, 1,
            // 0) gives (1, 0.8, 0).
            this.nextCoinPos = new Vector3(targetObj.transform.position.x - 2f, targetObj.transform.position.y - 0.2f, targetObj.transform.position.z);
            for (int i = 0; i < CoinCount; ++i)
            {
                var obj = Instantiate(this.objCoin);
                obj.SetActive(true);
                obj.GetComponent<Image>().color = this.transparencyColor;
                obj.transform.SetParent(this.gameObject.transform);
                // Each new coin becomes the first child, so later coins draw behind earlier ones.
                obj.transform.SetSiblingIndex(0);
                obj.GetComponent<RectTransform>().anchoredPosition3D = this.defaultCoinAnchoredPos;
                obj.transform.localScale = Vector3.one;
                float diffCoinX = UnityEngine.Random.Range(-0.5f, 0.5f);
                // Later coins and coins nearer the centre fall less, piling into a mound: i = 20
                // with diffCoinX = 0.1 gives 20 * 0.01 * 0.4 = 0.08, so that coin drops 0.92
                // instead of 1.
                float coinXVal = i * 0.01f * (0.5f - Mathf.Abs(diffCoinX));
                // Starts are staggered by 0.01 s, so the last coin (i = 49) begins at 0.49 s and
                // lands at 0.99 s.
                float coinDelayTime = i * 0.01f;

                // 移動先設定
                iTween.MoveTo(obj, iTween.Hash(
                    Constants.ITWEEN_PARAM_X, obj.transform.position.x + diffCoinX,
                    Constants.ITWEEN_PARAM_Y, obj.transform.position.y - 1f + coinXVal,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInCubic,
                    Constants.ITWEEN_PARAM_TIME, 0.5f,
                    Constants.ITWEEN_PARAM_DELAY, coinDelayTime,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDropCoin",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));

                // フェードイン
                iTween.ValueTo(obj, iTween.Hash(
                    Constants.ITWEEN_PARAM_FROM, 0f,
                    Constants.ITWEEN_PARAM_TO, 1f,
                    Constants.ITWEEN_PARAM_TIME, 0.5f,
                    Constants.ITWEEN_PARAM_DELAY, coinDelayTime,
                    Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)((newValue) => this.OnUpdateAlpha(obj, (float)(newValue))),
                    Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject));
                this.objQueue.Enqueue(obj);
            }
        }

        #region item/オーブ・スフィア・カケラ

        public void PlayItem(Enemy enemy, GameObject targetObj, DropBonusData dropData = null, Action callback = null)
        {
            this.callback = callback;
            this.enemy = enemy;
            this.nextItemPos = new Vector3(targetObj.transform.position.x - 1f, targetObj.transform.position.y - 0.2f, targetObj.transform.position.z);
            
            // 表示するイメージを設定する
            Sprite setSprite = this.objItem.GetComponent<Image>().sprite;
            Vector2 setVector2 = this.objItem.GetComponent<RectTransform>().sizeDelta;
            if (dropData != null)
            {
                switch (dropData.type)
                {
                    // カケラ
                    case BonusType.CRYSTAL:
                        GFTLog.E("Not supposed Item : [Crystal]", appendStackTrace: true);
                        setSprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + this.crystalImageDir);
                        break;
                    // オーブ
                    case BonusType.PAWN:
                        var chara = new CharaInfo(dropData.itemId);
                        // Sprite name is built from the character's rarity, e.g. rarity 3 loads
                        // "orb_rank3".
                        setSprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "orb_rank" + chara.Rarity);
                        break;
                    // スフィア
                    case BonusType.SPHERE:
                        var sphere = new SphereInfo(dropData.itemId);
                        setSprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + this.sphereImageDictonary[sphere.GroupId]);
                        break;
                    // クーポン
                    case BonusType.COUPON: 
                        GFTLog.E("Not supposed Item : [Coupon]", appendStackTrace: true);
                        setSprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + this.couponImageDir);
                        break;
                }

                // 画像サイズを調整する
                setVector2 = this.imageSizeDictionary[dropData.type];
            }

            SoundManager.PlaySE(SeNum.BATTLE_DROP_ITEM);
            var obj = Instantiate(this.objItem);
            obj.SetActive(true);
            obj.GetComponent<Image>().sprite = setSprite;
            obj.GetComponent<Image>().color = this.transparencyColor;
            obj.transform.SetParent(this.gameObject.transform);
            obj.GetComponent<RectTransform>().anchoredPosition3D = this.defaultItemAnchoredPos;
            obj.GetComponent<RectTransform>().sizeDelta = setVector2;
            obj.transform.localScale = Vector3.one;

            // 飛び出し位置設定
            iTween.MoveTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_Y, obj.transform.position.y,
                Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInCubic,
                Constants.ITWEEN_PARAM_TIME, 0.5f,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteDropItem",
                Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));

            // フェードイン
            iTween.ValueTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, 1f,
                Constants.ITWEEN_PARAM_TIME, 0.5f,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)((newValue) => this.OnUpdateAlpha(obj, (float)(newValue))),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject));
            this.objQueue.Enqueue(obj);
        }

        /// <summary>
        /// Called each frame by the fade tweens; the Image check guards clones whose Image
        /// component is gone.
        /// </summary>
        public void OnUpdateAlpha(GameObject obj, float value)
        {
            if (obj.GetComponent<Image>() == null)
            {
                GFTLog.E("OnUpdateAlpha Image null", appendStackTrace: true);
                return;
            }

            // RGB is forced to white, so any tint on the template is replaced by plain white at
            // the given alpha.
            Color col = new Color(1f, 1f, 1f, value);
            obj.GetComponent<Image>().color = col;
        }

        /// <summary>
        /// Each coin rests 0.5 s after landing, then flies 0.5 s to nextCoinPos, and its arrival
        /// calls OnCompleteCollect.
        /// </summary>
        public void OnCompleteDropCoin(GameObject obj)
        {
            // 消滅位置変更
            iTween.MoveTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_X, this.nextCoinPos.x,
                Constants.ITWEEN_PARAM_Y, this.nextCoinPos.y,
                Constants.ITWEEN_PARAM_TIME, 0.5,
                Constants.ITWEEN_PARAM_DELAY, 0.5f,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteCollect",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));

            // Runs once per landed coin, 50 times per PlayGold, each time moving the particle to
            // nextCoinPos and calling Play again.
            this.StartAddCoinEffect();
        }

        public void StartAddCoinEffect()
        {
            this.particleAddCoin.transform.position = this.nextCoinPos;
            this.particleAddCoin.gameObject.SetActive(true);
            this.particleAddCoin.Play();
        }

        /// <summary>
        /// The item shrinks to half scale while it flies to nextItemPos, both after the same 0.5 s
        /// pause and over 0.5 s, so both finish together.
        /// </summary>
        public void OnCompleteDropItem(GameObject obj)
        {
            // 縮小
            iTween.ScaleTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_X, 0.5f,
                Constants.ITWEEN_PARAM_Y, 0.5f,
                Constants.ITWEEN_PARAM_TIME, 0.5,
                Constants.ITWEEN_PARAM_DELAY, 0.5f));

            // カウント画面へ移動
            iTween.MoveTo(obj, iTween.Hash(
                Constants.ITWEEN_PARAM_X, this.nextItemPos.x,
                Constants.ITWEEN_PARAM_Y, this.nextItemPos.y,
                Constants.ITWEEN_PARAM_TIME, 0.5,
                Constants.ITWEEN_PARAM_DELAY, 0.5f,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteCollect",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));
        }

        public void OnCompleteCollect()
        {
            // Removes the oldest clone rather than the one that arrived; coins share durations and
            // easing and have rising delays, so they arrive in queue order.
            Destroy(this.objQueue.Dequeue());
            // 最後にパーティクルを停止する
            if (this.objQueue.Count == 0)
            {
                // When no coin was played, the particle is not playing, so the flag stays false
                // and Update never destroys this object.
                if (this.particleAddCoin.isPlaying)
                {
                    this.particleAddCoin.Stop();
                    this.isParticlePlayed = true;
                }
            }

            if (!this.isCountStart)
            {
                this.isCountStart = true;
                if (this.callback != null)
                {
                    this.callback();
                }
            }
        }

        #endregion
    }
}
