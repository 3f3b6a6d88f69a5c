/*
 * Plays a one-shot "status down" burst over a team image. Each Play method first computes fixed
 * horizontal slots for the arrows, then puts a blue-tinted clone of the image beside it. It then
 * spawns staggered arrow and line clones from two templates and hands each one to iTween, with
 * start and complete callbacks on this object. The start callback makes a clone visible and counts
 * it in effectCount. The complete callback destroys the clone and counts it out; when the count
 * returns to zero, the caller's callback runs and the cover and this whole effect object are
 * destroyed, so an instance serves one play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// パズルゲームネットワーク対戦時にステータスダウンエフェクトを出す
    /// </summary>
    public class EffectStatusDown : MonoBehaviour
    {
        /// <summary>
        /// Also the number of horizontal slots built for arrows, one per arrow, and the divisor of
        /// the arrow stagger step animationTime / ArrowCount.
        /// </summary>
        [SerializeField, Header ("出現させる矢印の数") ]
        private int ArrowCount = 5;
        /// <summary>
        /// 出現させれる棒の数
        /// </summary>
        /// <value>The status transition line count.</value>
        [SerializeField, Header("出現させる棒の数") ]
        private int LineCount = 10;

        /// <summary>
        /// Every clone moves for this long, and each stagger delay is i * animationTime / count
        /// with i below count, so the last clone starts before the first one finishes and
        /// effectCount cannot reach zero until the final clone completes. With 1.0, 5 arrows and 10
        /// lines, arrow delays run 0 to 0.8 and line delays 0 to 0.9, all before the first finish
        /// at 1.0.
        /// </summary>
        [SerializeField, Header("下降アニメーション時間") ]
        private float animationTime = 1.0f;

        /// <summary>
        /// Read only by PlayCharaStatusDown, where arrows start this far above the image's anchored
        /// Y and lines this far below it.
        /// </summary>
        [SerializeField, Header("味方側のY軸の初期値") ]
        private float charaInitY = 50.0f;

        /// <summary>
        /// The inspector value is replaced from initYDictionary on every PlayEnemyStatusDown, as is
        /// enemyMoveY.
        /// </summary>
        [SerializeField, Header("敵側のY軸の初期値") ]
        private float enemyInitY = 50.0f;

        [SerializeField, Header("味方側のY軸の移動量") ]
        private float charaMoveY = 1.0f;

        [SerializeField, Header("敵側のY軸の移動量") ]
        private float enemyMoveY = 1.0f;

        /// <summary>
        /// Templates for the clones; Start deactivates them, and the Play methods activate each
        /// clone they make.
        /// </summary>
        [SerializeField ]
        private GameObject objArrow;
        [SerializeField ]
        private GameObject objLine;



        private Queue<GameObject> objQueue = new Queue<GameObject>();

        /// <summary>
        /// The image passed to the last Play call; the cover is cloned from it.
        /// </summary>
        private Image image;
        /// <summary>
        /// Kept until the last completion callback, which invokes it once, if it is not null,
        /// before the effect object is destroyed.
        /// </summary>
        private System.Action callback;
        /// <summary>
        /// Tinted clone of the target image; destroyed together with this object when the effect
        /// ends.
        /// </summary>
        private Image coverImage;
        /// <summary>
        /// Horizontal offsets, relative to the image's anchored X, that arrows may take; each Play
        /// method rebuilds it before placing any arrow.
        /// </summary>
        private List<float> arrowDifXPointList = new List<float>();

        /// <summary>
        /// 背景の色
        /// </summary>
        /// <value>The cover color.</value>
        private Color coverColor = new Color(0, 0, 1, 0.5f);
        /// <summary>
        /// Lines switch to this half alpha when their tween starts.
        /// </summary>
        private Color translucentColor = new Color(1, 1, 1, 0.5f);
        /// <summary>
        /// Every clone is created with alpha 0, so it stays invisible through its start delay.
        /// </summary>
        private Color transparencyColor = new Color(1, 1, 1, 0);
        /// <summary>
        /// Arrows switch to full opacity when their tween starts.
        /// </summary>
        private Color defaultColor = new Color(1, 1, 1, 1);

        /// <summary>
        /// Keyed by enemySize. Only 1, 2 and 4 are present, so any other size makes the lookup in
        /// PlayEnemyStatusDown throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, float> initYDictionary = new Dictionary<int, float>(){
            { 1, 90 }, { 2, 150 }, { 4, 200 }
        };

        /// <summary>
        /// Same keys as initYDictionary; gives how far below the enemy's world Y the clones end.
        /// </summary>
        private Dictionary<int, float> moveYDictionary = new Dictionary<int, float>(){
            { 1, 0.8f }, { 2, 2 }, { 4, 3 }
        };

        /// <summary>
        /// 複数エフェクトを順番に動かしていく
        /// </summary>
        private int effectCount = 0;

        // Use this for initialization
        void Start()
        {
            objArrow.SetActive(false);
            objLine.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Enemy version: start height and travel come from the size tables, so enemySize must be
        /// 1, 2 or 4; callback may be null.
        /// </summary>
        public void PlayEnemyStatusDown(Image imageEnemy, int enemySize, System.Action callback = null)
        {
            this.image = imageEnemy;
            this.callback = callback;
            // World position. The tween targets use its Y, while start positions are set in
            // anchored coordinates from initTrans.
            Vector3 trans = imageEnemy.transform.position;
            Vector3 initTrans = imageEnemy.GetComponent<RectTransform>().anchoredPosition3D;
            // Width of the image rect; arrow slots and random line positions both span it.
            float teamImageBaseWidth = imageEnemy.gameObject.GetComponent<RectTransform>().sizeDelta.x;

            arrowDifXPointList = new List<float>();
            // Builds ArrowCount slots, symmetric about the centre. With ArrowCount 5 and width
            // 100, FloorToInt(2.5) is 2: i=0 gives coefficient 0.25, so +25 and -25; i=1 gives
            // 0.5, so +50 and -50; the odd count then adds 0, giving {25, -25, 50, -50, 0}.
            for (int i = 0; i < Mathf.FloorToInt(ArrowCount / 2f); i++)
            {
                var posXCoef = 0.5f * (i + 1) / Mathf.FloorToInt(ArrowCount / 2f);
                arrowDifXPointList.Add(posXCoef * teamImageBaseWidth);
                arrowDifXPointList.Add(-posXCoef * teamImageBaseWidth);
            }
            // The centre slot for an odd count makes the slot count equal ArrowCount, which
            // GetPosNonOverlap needs to give every arrow its own slot.
            if (ArrowCount % 2 == 1)
            {
                arrowDifXPointList.Add(0f);
            }

            //背景繁栄
            coverImage = Instantiate(image) as Image;
            // Same parent as the target at sibling index 1, so the cover draws after the parent's
            // first child and before later siblings; its anchored position is then copied so it
            // sits exactly on the image.
            coverImage.transform.SetParent(image.transform.parent);
            coverImage.transform.SetSiblingIndex(1);
            coverImage.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x, initTrans.y, initTrans.z);//敵画像のローカル座標と合わせる
            // SetParent keeps the world transform by default, which can change local scale, so the
            // scale is reset to one.
            coverImage.transform.localScale = Vector3.one;
            coverImage.color = coverColor;


            // Overwrites the inspector values on each enemy play.
            enemyInitY = initYDictionary[enemySize];
            enemyMoveY = moveYDictionary[enemySize];

            this.gameObject.SetActive(true);

            var posXList = new List<float>() { };

            //決められた数の矢印を出現させる
            for (int i = 0; i < ArrowCount; i++)
            {
                // Must be activated explicitly, because it is cloned from a template that Start
                // deactivated.
                var obj = Instantiate(objArrow) as GameObject;
                obj.SetActive(true);
                obj.name = "objArrow";
                obj.GetComponent<Image>().color = transparencyColor;
                obj.transform.SetParent(this.gameObject.transform);

                //かぶってないサイズを取得する
                var posXDif = GetPosNonOverlap(posXList);
                // Recording the chosen slot removes it from the candidates of the next
                // GetPosNonOverlap call.
                posXList.Add(posXDif);

                //初期位置に配置する
                obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y + enemyInitY, initTrans.z);

                // Float Random.Range includes both ends, so each arrow gets a uniform scale from
                // half to full size.
                var scaleValue = Random.Range(0.5f, 1f);

                obj.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

                // The i-th arrow waits i steps of animationTime / ArrowCount: with 1.0 and 5
                // arrows, 0, 0.2, 0.4, 0.6, 0.8.
                float delay = i * (animationTime / ArrowCount);

                //アニメーション開始
                iTween.MoveTo(obj, iTween.Hash(
                    Constants.ITWEEN_PARAM_Y, trans.y - enemyMoveY,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
                    Constants.ITWEEN_PARAM_TIME, animationTime,
                    Constants.ITWEEN_PARAM_DELAY, delay,
                    Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
                    Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteArrowDown",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
                );
            }

            //決められた数の線を出現させる
            for (int i = 0; i < LineCount; i++)
            {
                // Lines take no slot; each gets a random X across the image width (-50 to 50 for
                // width 100), so lines may overlap.
                var obj = Instantiate(objLine) as GameObject;
                obj.SetActive(true);
                obj.name = "objLine";
                obj.GetComponent<Image>().color = transparencyColor;

                obj.transform.SetParent(this.gameObject.transform);

                //ランダムで左右
                var posXDif = Random.Range(0f, teamImageBaseWidth) - (teamImageBaseWidth / 2);

                //初期位置に配置する
                obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((initTrans.x + posXDif), initTrans.y + enemyInitY, initTrans.z);
                obj.transform.localScale = Vector3.one;

                // With 10 lines and 1.0, the delays run from 0 to 0.9 in steps of 0.1.
                float delay = i * (animationTime / LineCount);

                //アニメーション開始
                iTween.MoveTo(obj, iTween.Hash(
                    Constants.ITWEEN_PARAM_Y, trans.y - enemyMoveY,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
                    Constants.ITWEEN_PARAM_TIME, animationTime,
                    Constants.ITWEEN_PARAM_DELAY, delay,
                    Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
                    Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteLineDown",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
                );
            }

        }

        /// <summary>
        /// 味方ステータスさげエフェクトの再生
        /// </summary>
        /// <param name="callback">Callback.</param>
        public void PlayCharaStatusDown(Image imageChara, System.Action callback = null)
        {
            // Uses the inspector values charaInitY and charaMoveY instead of a size table, and
            // tweens clones upward to the image's world Y plus charaMoveY.
            this.image = imageChara;
            this.callback = callback;

            Vector3 trans = imageChara.transform.position;
            Vector3 initTrans = imageChara.GetComponent<RectTransform>().anchoredPosition3D;
            float teamImageBaseWidth = imageChara.gameObject.GetComponent<RectTransform>().sizeDelta.x;

            // Same slot construction as in PlayEnemyStatusDown; see the worked example there.
            arrowDifXPointList = new List<float>();
            for (int i = 0; i < Mathf.FloorToInt(ArrowCount / 2f); i++)
            {
                var posXCoef = 0.5f * (i + 1) / Mathf.FloorToInt(ArrowCount / 2f);
                arrowDifXPointList.Add(posXCoef * teamImageBaseWidth);
                arrowDifXPointList.Add(-posXCoef * teamImageBaseWidth);
            }
            if (ArrowCount % 2 == 1)
            {
                arrowDifXPointList.Add(0f);
            }

            //背景繁栄
            coverImage = Instantiate(image) as Image;
            coverImage.transform.SetParent(image.transform.parent);
            coverImage.transform.SetSiblingIndex(1);
            coverImage.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x, initTrans.y, initTrans.z);//味方画像のローカル座標と合わせる
            coverImage.transform.localScale = Vector3.one;
            coverImage.color = coverColor;

            this.gameObject.SetActive(true);

            var posXList = new List<float>() { };

            //決められた数の矢印を出現させる
            for (int i = 0; i < ArrowCount; i++)
            {
                var obj = Instantiate(objArrow) as GameObject;
                obj.SetActive(true);
                obj.name = "objArrow";
                obj.GetComponent<Image>().color = transparencyColor;

                obj.transform.SetParent(this.gameObject.transform);

                //かぶってないサイズを取得する
                var posXDif = GetPosNonOverlap(posXList);

                // Logs each chosen arrow offset.
                GFTLog.D("difX:" + posXDif, true);

                posXList.Add(posXDif);

                //初期位置に配置する
                obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y + charaInitY, initTrans.z);

                var scaleValue = Random.Range(0.5f, 1f);
                obj.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);



                // Same stagger as the enemy version, but the target lies above the image's world
                // Y.
                float delay = i * (animationTime / ArrowCount);
                //アニメーション開始
                iTween.MoveTo(obj, iTween.Hash(
                    Constants.ITWEEN_PARAM_Y, trans.y + charaMoveY,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
                    Constants.ITWEEN_PARAM_TIME, animationTime,
                    Constants.ITWEEN_PARAM_DELAY, delay,
                    Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
                    Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteArrowDown",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
                );
            }

            //決められた数の線を出現させる
            for (int i = 0; i < LineCount; i++)
            {
                var obj = Instantiate(objLine) as GameObject;
                obj.SetActive(true);
                obj.name = "objLine";
                obj.GetComponent<Image>().color = transparencyColor;

                obj.transform.SetParent(this.gameObject.transform);

                //ランダムで左右
                var posXDif = Random.Range(0f, teamImageBaseWidth) - (teamImageBaseWidth / 2);
                //初期位置に配置する
                obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y - charaInitY, initTrans.z);
                // Lines start charaInitY below the anchored Y while arrows start above it; both
                // tween to the same target Y.
                obj.transform.localScale = Vector3.one;

                float delay = i * (animationTime / LineCount);
                //アニメーション開始
                iTween.MoveTo(obj, iTween.Hash(
                    Constants.ITWEEN_PARAM_Y, trans.y + charaMoveY,
                    Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
                    Constants.ITWEEN_PARAM_TIME, animationTime,
                    Constants.ITWEEN_PARAM_DELAY, delay,
                    Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
                    Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteLineDown",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
                );
            }
        }

        /// <summary>
        /// Picks at random from the offsets in arrowDifXPointList that are not yet in posList. The
        /// list holds ArrowCount entries and each arrow adds its pick, so for ArrowCount 5 the
        /// candidates shrink from 5 to 1 and every arrow gets a different slot. A call with no
        /// candidates left would throw on the index.
        /// </summary>
        public float GetPosNonOverlap(List<float> posList)
        {
            var posXDifDispCandidateList = new List<float>();
            foreach (var val in arrowDifXPointList)
            {
                if (!posList.Contains(val))
                {
                    posXDifDispCandidateList.Add(val);
                }
            }
            // Integer Random.Range excludes the upper bound, so the index stays inside the
            // candidate list.
            return posXDifDispCandidateList[Random.Range(0, posXDifDispCandidateList.Count)];
        }

        /// <summary>
        /// Called by iTween when a clone's delay ends. The Play methods pass this name as a string,
        /// so renaming it breaks the tweens.
        /// </summary>
        public void OnStartStatusDown(GameObject obj)
        {
            // Lines and arrows are told apart by the name given at creation.
            if (obj.name == "objLine")
            {
                obj.GetComponent<Image>().color = translucentColor;
            }
            else
            {
                obj.GetComponent<Image>().color = defaultColor;
            }
            // Counts the clone as running until its completion callback.
            effectCount++;
        }

        public void OnUpdateAlpha(GameObject obj, float value)
        {
        }

        /// <summary>
        /// Called by iTween when an arrow's tween ends. Arrows and lines share effectCount, so
        /// whichever clone finishes last ends the effect.
        /// </summary>
        public void OnCompleteArrowDown(GameObject obj)
        {
            Destroy(obj);
            effectCount--;
            //アニメーションのコールバック作成
            //順次コールバック作成
            if (effectCount == 0)
            {
                // The caller is notified while the cover and effect object still exist.
                if (callback != null)
                {
                    callback();
                }
                // Destroy removes objects at the end of the frame, so this method finishes
                // normally after destroying its own game object.
                Destroy(coverImage.gameObject);
                coverImage = null;

                //ステータスを下げ終わったらオブジェクトを削除
                Destroy(this.gameObject);
            }
        }

        /// <summary>
        /// The line counterpart of OnCompleteArrowDown, with the same counting and teardown.
        /// </summary>
        public void OnCompleteLineDown(GameObject obj)
        {
            Destroy(obj);
            effectCount--;
            //アニメーションのコールバック作成
            //順次コールバック作成
            if (effectCount == 0)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(coverImage.gameObject);
                coverImage = null;
                //ステータスを下げ終わったらオブジェクトを削除
                Destroy(this.gameObject);
            }
        }
    }

}
