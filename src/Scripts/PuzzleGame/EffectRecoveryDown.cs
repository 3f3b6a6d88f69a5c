/*
 * Plays a one-shot "recovery down" effect over a character or enemy image. A heart appears and its
 * two halves fly apart, then arrows and lines spawn above the target image and slide downward.
 * Either public Play method stores the target image, size key and completion callback in fields
 * that later iTween callbacks read, so each instance runs one effect. Control then passes through
 * callbacks: OnCompleteFadeIn starts the break tweens and a timer, OnCompleteBroken or
 * OnCompleteFadeIn spawns the falling objects, and their start/complete callbacks raise and lower
 * effectCount. When that count reaches zero, the callback runs and the cover copy and this
 * GameObject are destroyed, after a heart fade-out when isFadeIsEnd is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// 回復ダウン時のエフェクトを再生するクラス
    /// </summary>
    public class EffectRecoveryDown : MonoBehaviour
    {
        /// <summary>
        /// Template for the falling arrows; it stays inactive and PlayArrowAnimation clones it once
        /// per arrow.
        /// </summary>
        [SerializeField]
        private GameObject objArrow;
        /// <summary>
        /// Template for the falling lines, cloned LineCount times by PlayLineAnimation.
        /// </summary>
        [SerializeField]
        private GameObject objLine;
        /// <summary>
        /// Heart container whose scale and alpha are tweened; its scale is also copied onto
        /// objBrokenHeart after the fade-in.
        /// </summary>
        [SerializeField]  
        private GameObject objHeart;     
        /// <summary>
        /// Right half of the heart; OnCompleteFadeIn moves and rotates it to objBrokenHeartRight's
        /// pose.
        /// </summary>
        [SerializeField]
        private Image imageRight;
        /// <summary>
        /// Left half of the heart; OnCompleteFadeIn moves and rotates it to objBrokenSowrdLeft's
        /// pose.
        /// </summary>
        [SerializeField]
        private Image imageLeft;

        /// <summary>
        /// Receives the heart's scale in OnCompleteFadeIn; nothing in this class activates it.
        /// </summary>
        [SerializeField]
        private GameObject objBrokenHeart;

        /// <summary>
        /// Marker only: its world position and Z rotation are the end pose of imageRight's break
        /// tween.
        /// </summary>
        [SerializeField]
        private GameObject objBrokenHeartRight;
        /// <summary>
        /// Marker only: its world position and Z rotation are the end pose of imageLeft's break
        /// tween.
        /// </summary>
        [SerializeField]
        private GameObject objBrokenSowrdLeft;

        /// <summary>
        /// When true, arrows and lines spawn as the break starts (OnCompleteFadeIn); when false,
        /// they spawn after it (OnCompleteBroken).
        /// </summary>
        [SerializeField]
        [Header("割れ演出と矢印を同時に出すか")]
        private bool isSimultaneous;
        /// <summary>
        /// When true, the heart fades out only after the last falling object finishes; when false,
        /// it fades right after the break.
        /// </summary>
        [SerializeField]
        [Header("最後にフェードアウトさせるか")]
        private bool isFadeIsEnd;

        /// <summary>
        /// Overwritten from heartScaleDictionary on every PlayEnemyRecoveryDown call, so the
        /// Inspector value does not reach the tween.
        /// </summary>
        [SerializeField]
        [Header("敵のハートのサイズ倍率(未使用)")]
        private float enemyHeartScale = 1f;
        /// <summary>
        /// Heart localScale for the character variant, applied in PlayCharaRecoveryDown.
        /// </summary>
        [SerializeField]
        [Header("味方のハートのサイズ倍率")]
        private float charaHeartScale = 0.75f;

        /// <summary>
        /// Overwritten from heartSizeDictionary in PlayEnemyRecoveryDown before it is used as the
        /// ScaleFrom start.
        /// </summary>
        [SerializeField]
        [Header("敵のハートの初期サイズ倍率(未使用)")]
        private float initEnemyHeartSize = 1.5f;
        /// <summary>
        /// Absolute X/Y scale the character heart starts from before tweening back to
        /// charaHeartScale.
        /// </summary>
        [SerializeField]
        [Header("味方のハートの初期サイズ倍率")]
        private float initCharaHeartSize = 1.5f;

        /// <summary>
        /// Shared duration of the heart ScaleFrom and its alpha tweens; OnCompleteFadeIn fires when
        /// the ScaleFrom ends.
        /// </summary>
        [SerializeField]
        [Header("ハートのフェードイン時間")]
        private float animationHeartFadeInTime = 1f;

        /// <summary>
        /// Delay before the halves start moving; added to the break time for the timer tween that
        /// triggers OnCompleteBroken.
        /// </summary>
        [Header("ハートの壊れるまでの待機時間")]
        [SerializeField]
        private float animationHeartWaitTime = 0.2f;
       
        /// <summary>
        /// Duration of the halves' move and rotate tweens.
        /// </summary>
        [Header("ハートの壊れる演出の時間")]
        [SerializeField]
        private float animationHeartBrokenTime = 0.5f;
        /// <summary>
        /// Duration of the heart alpha tween from 1 to 0, used in both fade-out branches.
        /// </summary>
        [Header("ハートのフェードアウト時間")]
        [SerializeField]
        private float animationHeartFadeOutTime = 0.2f;
        
        /// <summary>
        /// Must be positive: with 0 the X slot list is empty and GetPosNonOverlap has nothing to
        /// index.
        /// </summary>
        [Header("出現させる矢印の数")]
        [SerializeField]
        private int ArrowCount = 5;

        /// <summary>
        /// Number of lines spawned per effect; each adds one to effectCount when its tween starts.
        /// </summary>
        [SerializeField]
        [Header("出現させる棒の数")]
        private int LineCount = 10;

        /// <summary>
        /// Duration of each falling tween; it is also divided by the object count to space their
        /// start delays.
        /// </summary>
        [SerializeField]
        [Header("下降アニメーション時間")]
        private float animationTime = 1f;


        /// <summary>
        /// Vertical offset, relative to the target's anchored position, where lines spawn; arrows
        /// use initYDictionary instead.
        /// </summary>
        [Header("味方側のY軸の初期値")]
        [SerializeField]
        private float charaInitY = 50f;
        /// <summary>
        /// Overwritten from initYDictionary in PlayArrowAnimation before it is read.
        /// </summary>
        [Header("敵側のY軸の初期値")]
        [SerializeField]
        private float enemyInitY = 50f;

        /// <summary>
        /// Lines fall to the target image's world Y minus this amount.
        /// </summary>
        [SerializeField]
        [Header("味方側のY軸の移動量")]
        private float charaMoveY = 1f;
        /// <summary>
        /// Overwritten from moveYDictionary in PlayArrowAnimation; arrows fall to the target's
        /// world Y minus this amount.
        /// </summary>
        [Header("敵側のY軸の移動量")]
        [SerializeField]
        private float enemyMoveY = 1f;

        private Queue<GameObject> objQueue = new Queue<GameObject>();

        /// <summary>
        /// Target image whose position, size and parent place the cover and falling objects.
        /// </summary>
        private Image image;                             // 味方か敵か
        /// <summary>
        /// Dictionary key chosen by the caller; the lookups throw for any value other than 1, 2 or
        /// 4.
        /// </summary>
        private int enemySize;
        /// <summary>
        /// Invoked once, just before this GameObject is destroyed at the end of the effect.
        /// </summary>
        private Action callback;
        /// <summary>
        /// Blue, half-transparent copy of the target image; created in PlayArrowAnimation and
        /// destroyed at the end.
        /// </summary>
        private Image coverImage;

        /// <summary>
        /// Filled by PlayArrowAnimation and read by GetPosNonOverlap to pick unused arrow X
        /// offsets.
        /// </summary>
        private List<float> arrowDifXPointList = new List<float>();     // 出現する矢印のX座標リスト

        private Color coverColor = new Color(0f, 0f, 1f, 0.5f);
        private Color translucentColor = new Color(1f, 1f, 1f, 0.5f);
        private Color transparencyColor = new Color(1f, 1f, 1f, 0f);
        private Color defaultColor = new Color(1f, 1f, 1f, 1f);

        //敵の出現位置の追加移動幅
        private Dictionary<int, float> initYDictionary = new Dictionary<int, float>()
        {
            {1,90f },{2,150f},{4,200f }
        };

        //敵の移動幅の追加移動幅
        private Dictionary<int, float> moveYDictionary = new Dictionary<int, float>()
        {
            {1,0.8f},{2,2f },{4,3f }
        };

        //敵のハートのスケール
        private Dictionary<int, float> heartScaleDictionary = new Dictionary<int, float>()
        {
            {1,1f },{2,1.25f },{4,1.5f }
        };

        //敵のハートのサイズ倍率
        private Dictionary<int, float> heartSizeDictionary = new Dictionary<int, float>()
        {
            {1,1.5f},{2,2.5f },{4,4.5f }
        };

        /// <summary>
        /// Number of falling objects whose tween has started but not completed; reaching zero ends
        /// the effect.
        /// </summary>
        private int effectCount;

        /// <summary>
        /// Hides every visual piece and makes both halves fully transparent, so nothing shows until
        /// a Play method enables it.
        /// </summary>
        void Awake()
        {
            objArrow.SetActive(false);
            objLine.SetActive(false);
            
            objHeart.SetActive(false);

            imageRight.color = transparencyColor;
            imageRight.gameObject.SetActive(false);
            imageLeft.color = transparencyColor;
            imageLeft.gameObject.SetActive(false);

            objBrokenHeartRight.SetActive(false);

            objBrokenSowrdLeft.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// 敵が回復した時のアニメーションを再生
        /// </summary>
        /// <param name="imageEnemy"></param>
        /// <param name="callback"></param>
        public void PlayEnemyRecoveryDown(
            Image imageEnemy,
            int enemySize,
            Action callback)
        {

           
            // These fields outlive the call because the iTween callbacks fired later read them
            // instead of receiving arguments.
            image = imageEnemy;
            this.enemySize = enemySize;
            this.callback = callback;


            // Per-size heart scale and start size; for example, enemySize 2 gives localScale 1.25
            // and a ScaleFrom start of 2.5 on X and Y.
            enemyHeartScale = heartScaleDictionary[enemySize];
            initEnemyHeartSize = heartSizeDictionary[enemySize];

            // Set before ScaleFrom so the tween settles on this scale once it ends.
            objHeart.transform.localScale = new Vector3(enemyHeartScale, enemyHeartScale, enemyHeartScale);

            // Halves are enabled here but stay at alpha 0 from Awake; this variant tweens the
            // heart object's alpha, not the halves directly.
            imageRight.gameObject.SetActive(true);
            imageLeft.gameObject.SetActive(true);

            // 物体の構造を変更
            objHeart.SetActive(true);

            // ハートを大きくしつつフェードインする
            iTween.ScaleFrom(objHeart,
              iTween.Hash(
                  Constants.ITWEEN_PARAM_X, initEnemyHeartSize,
                  Constants.ITWEEN_PARAM_Y, initEnemyHeartSize,
                  Constants.ITWEEN_PARAM_TIME, animationHeartFadeInTime,
                  Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
                  Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));

            // Fades all images under objHeart from alpha 0 to 1, in step with the scale tween.
            iTween.ValueTo(objHeart,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_FROM, 0f,
                    Constants.ITWEEN_PARAM_TO, 1f,
                    Constants.ITWEEN_PARAM_TIME, animationHeartFadeInTime,
                    Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => OnUpdateAlpha(objHeart, (float)newValue)),
                    Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
        }

        /// <summary>
        /// 味方が回復した時のアニメーションを再生
        /// </summary>
        /// <param name="imageChara"></param>
        /// <param name="callback"></param>
        public void PlayCharaRecoveryDown(
            Image imageChara,
            Action callback)
        {
            // enemySize is forced to 1, so the arrow spawn height and fall distance come from the
            // key-1 entries: 90 and 0.8.
            image = imageChara;
            enemySize = 1;
            // Replacing the callback before an earlier effect ends means only the newest one is
            // invoked.
            this.callback = callback;


            // Target scale for ScaleFrom; with the defaults the heart goes from 1.5 down to 0.75
            // over the fade-in time.
            objHeart.transform.localScale = new Vector3(charaHeartScale, charaHeartScale, charaHeartScale);

            // Unlike the enemy variant, this one fades each half image separately from 0 to 1.
            imageRight.gameObject.SetActive(true);
            imageLeft.gameObject.SetActive(true);

            // 物体の構造を変更
            objHeart.SetActive(true);

            // ハートを大きくしつつフェードインする
            iTween.ScaleFrom(objHeart,
             iTween.Hash(
                 Constants.ITWEEN_PARAM_X, initCharaHeartSize,
                 Constants.ITWEEN_PARAM_Y, initCharaHeartSize,
                 Constants.ITWEEN_PARAM_TIME, animationHeartFadeInTime,
                 Constants.ITWEEN_PARAM_ON_COMPLETE,"OnCompleteFadeIn",
                 Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));

            // The update lambda captures imageRight, so the tween's numeric value becomes that
            // image's alpha each frame.
            iTween.ValueTo(imageRight.gameObject,
               iTween.Hash(
                   Constants.ITWEEN_PARAM_FROM, 0f,
                   Constants.ITWEEN_PARAM_TO, 1f,
                   Constants.ITWEEN_PARAM_TIME, animationHeartFadeInTime,
                   Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => OnUpdateAlpha(imageRight, (float)newValue)),
                   Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

            // Same fade for the left half, with the same duration so both halves appear together.
            iTween.ValueTo(imageLeft.gameObject,
               iTween.Hash(
                   Constants.ITWEEN_PARAM_FROM, 0f,
                   Constants.ITWEEN_PARAM_TO, 1f,
                   Constants.ITWEEN_PARAM_TIME, animationHeartFadeInTime,
                   Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => OnUpdateAlpha(imageLeft, (float)newValue)),
                   Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
        }

        /// <summary>
        /// α値アニメーションの更新
        /// </summary>
        /// <param name="image"></param>
        /// <param name="value"></param>
        public void OnUpdateAlpha(Image image, float value)
        {
            // RGB is forced to white, so any tint on the image is replaced and only alpha varies.
            image.color = new Color(1f, 1f, 1f, value);
        }

        /// <summary>
        /// α値アニメーションの更新
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        public void OnUpdateAlpha(GameObject obj, float value)
        {
            // Applies one white color with the given alpha to all images found under obj by
            // GameUtil.
            GameUtil.ChangeColorOfAllImage(obj, new Color(1f, 1f, 1f, value));
        }

        /// <summary>
        /// フェードインアニメーションの終わった後のコールバック
        /// </summary>
        public void OnCompleteFadeIn()
        {

            // Copies the heart's final scale component by component onto objBrokenHeart.
            objBrokenHeart.transform.localScale = new Vector3(objHeart.transform.localScale.x, objHeart.transform.localScale.y, objHeart.transform.localScale.z);


            // 死んだハートが左右に飛んでく
            iTween.MoveTo(imageRight.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, objBrokenHeartRight.transform.position.x,
                    Constants.ITWEEN_PARAM_Y, objBrokenHeartRight.transform.position.y,
                    Constants.ITWEEN_PARAM_TIME, animationHeartBrokenTime,
                    Constants.ITWEEN_PARAM_DELAY, animationHeartWaitTime)
                    );
            // Only Z is given, so the half turns in the 2D plane to the marker's Z angle.
            iTween.RotateTo(imageRight.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_Z, objBrokenHeartRight.transform.rotation.eulerAngles.z,
                    Constants.ITWEEN_PARAM_TIME, animationHeartBrokenTime,
                     Constants.ITWEEN_PARAM_DELAY, animationHeartWaitTime)
                    );
            // The left half mirrors the right one, ending on objBrokenSowrdLeft's world position.
            iTween.MoveTo(imageLeft.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_X, objBrokenSowrdLeft.transform.position.x,
                    Constants.ITWEEN_PARAM_Y, objBrokenSowrdLeft.transform.position.y,
                    Constants.ITWEEN_PARAM_TIME, animationHeartBrokenTime,
                     Constants.ITWEEN_PARAM_DELAY, animationHeartWaitTime)
                    );
            // All four break tweens share the same delay and duration, so both halves move and
            // turn in sync.
            iTween.RotateTo(imageLeft.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_Z, objBrokenSowrdLeft.transform.rotation.eulerAngles.z,
                    Constants.ITWEEN_PARAM_TIME, animationHeartBrokenTime,
                     Constants.ITWEEN_PARAM_DELAY, animationHeartWaitTime)
                    );



            // 画像ロスを防ぐために、各アニメーションのイージングに使うiTweenより、objectのiTweenを先に終了させる
            iTween.MoveTo(gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_TIME, animationHeartBrokenTime + animationHeartWaitTime,
                     Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteBroken",
                        Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject
                    ));


            // 割れアニメと矢印を同時に開始するか
            if (isSimultaneous)
            {
                // In this branch the arrows start while the halves are still moving.
                PlayArrowAnimation();

                // Called after PlayArrowAnimation; both feed the same effectCount.
                PlayLineAnimation();
            }

        }

        /// <summary>
        /// 壊れたときのコールバック
        /// </summary>
        public void OnCompleteBroken()
        {
            // In this branch the arrows and lines spawn only once the break timer ends.
            if (!isSimultaneous)
            {
                // PlayArrowAnimation also creates coverImage, which both end paths destroy.
                PlayArrowAnimation();

                // Lines spawn in the same frame, so their start delays overlap those of the
                // arrows.
                PlayLineAnimation();
            }


            // ハートをフェードアウトさせるか
            if (!isFadeIsEnd)
            {
                // Fade-out with no completion callback; the effect still ends through
                // OnCompleteStatusDown.
                iTween.ValueTo(objHeart,
                    iTween.Hash(
                        Constants.ITWEEN_PARAM_FROM, 1f,
                        Constants.ITWEEN_PARAM_TO, 0f,
                        Constants.ITWEEN_PARAM_TIME, animationHeartFadeOutTime,
                        Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => OnUpdateAlpha(objHeart, (float)newValue)),
                        Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
            }

        }


        /// <summary>
        /// 下に下がっていく矢印アニメーション
        /// </summary>
        public void PlayArrowAnimation()
        {
            // World position, used as the fall target, and anchored position, used for spawn
            // placement, are both taken from the target image.
            Vector3 _pos = image.transform.position;
            Vector3 _localPos = image.GetComponent<RectTransform>().anchoredPosition3D;
            // Image width sets the spread of the arrow X slots.
            float imageSize = image.gameObject.GetComponent<RectTransform>().sizeDelta.x;

            // Rebuilt on every call so slots from an earlier layout do not remain.
            arrowDifXPointList = new List<float>();

            // 矢印が表示される左右のポジションを保持する リストの初期化
            for (int i = 0; i < Mathf.FloorToInt(ArrowCount / 2f); i++)
            {
                // Slots sit symmetrically around the centre; with ArrowCount 5 and width 200 they
                // are 50, -50, 100, -100 and then 0 for the odd arrow.
                float plusPoint = 0.5f * (i + 1) / Mathf.FloorToInt(ArrowCount / 2f);
                arrowDifXPointList.Add(plusPoint * imageSize);
                arrowDifXPointList.Add(-plusPoint * imageSize);
            }
            if (ArrowCount % 2 == 1)
            {
                // An odd count leaves one arrow, which takes the centre slot.
                arrowDifXPointList.Add(0f);
            }

            // カバー
            coverImage = Instantiate(image);
            // Same parent and anchored position as the target, so the copy overlays it exactly.
            coverImage.transform.SetParent(image.transform.parent);
            // Sibling index 1 fixes its draw order among the parent's children.
            coverImage.transform.SetSiblingIndex(1);

            coverImage.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(_localPos.x, _localPos.y, _localPos.z);
            coverImage.transform.localScale = Vector3.one;

            coverImage.color = coverColor;



            // Arrow start height and fall distance come from the size dictionaries, replacing the
            // serialized values.
            enemyInitY = initYDictionary[enemySize];
            enemyMoveY = moveYDictionary[enemySize];

            // X offsets already taken during this call, so each arrow gets a distinct slot.
            List<float> posList = new List<float>();

            for (int i = 0; i < ArrowCount; i++)
            {
                GameObject objImage = Instantiate(objArrow);
                objImage.SetActive(true);
                objImage.name = "objArrow";
                // Invisible until OnStartStatusDown, so arrows waiting out their delay are not
                // shown at the spawn point.
                objImage.GetComponent<Image>().color = transparencyColor;

                // Parented under this effect, so destroying this GameObject also removes any
                // arrows still present.
                objImage.transform.SetParent(gameObject.transform);

                // Because the slot count equals ArrowCount, a free slot remains for every
                // iteration.
                float difX = GetPosNonOverlap(posList);

                posList.Add(difX);

                objImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(_localPos.x + difX, _localPos.y + enemyInitY, _localPos.z);

                // Random uniform scale per arrow, between half and full size.
                float r = UnityEngine.Random.Range(0.5f, 1f);
                objImage.transform.localScale = new Vector3(r, r, r);

                // Arrows start evenly spaced in time; with animationTime 1 and 5 arrows the delays
                // are 0, 0.2, 0.4, 0.6 and 0.8.
                float ratio = i * (animationTime / ArrowCount);

                // Each arrow passes itself as the callback parameter, so the start and complete
                // handlers know which object to show or destroy.
                iTween.MoveTo(objImage,
                   iTween.Hash(
                       Constants.ITWEEN_PARAM_Y, _pos.y - enemyMoveY,
                       Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear,
                       Constants.ITWEEN_PARAM_TIME, animationTime,
                       Constants.ITWEEN_PARAM_DELAY, ratio,
                       Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
                       Constants.ITWEEN_PARAM_ON_START_PARAMS, objImage,
                       Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject,
                        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteStatusDown",
                       Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, objImage,
                       Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));

            }


        }


        /// <summary>
        /// 下に下がっていくLineアニメーション
        /// </summary>
        public void PlayLineAnimation()
        {
            // Same reference points as the arrows; lines take their offsets from the character
            // fields for both variants.
            Vector3 _pos = image.transform.position;
            Vector3 _localPos = image.GetComponent<RectTransform>().anchoredPosition3D;
            float imageSize = image.gameObject.GetComponent<RectTransform>().sizeDelta.x;

            // Lines need no slot list: their X is random and may overlap.
            for (int i = 0; i < LineCount; i++)
            {
                GameObject objImage = Instantiate(objLine);
                objImage.SetActive(true);
                objImage.name = "objLine";
                // Hidden until its delayed tween starts, like the arrows.
                objImage.GetComponent<Image>().color = transparencyColor;

                objImage.transform.SetParent(gameObject.transform);

                // Random offset centred on the image; with width 200 it falls between -100 and
                // 100.
                float x = UnityEngine.Random.Range(0, imageSize) - imageSize / 2;

                // Spawn height is the target's anchored Y plus charaInitY.
                objImage.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(_localPos.x + x, _localPos.y + charaInitY, _localPos.z);
                objImage.transform.localScale = Vector3.one;

                // Spacing works as for the arrows; with 10 lines and animationTime 1, starts are
                // 0.1 apart.
                float ratio = i * (animationTime / LineCount);

                // Fall target is the target image's world Y minus charaMoveY, with linear easing.
                iTween.MoveTo(objImage,
                   iTween.Hash(
                       Constants.ITWEEN_PARAM_Y, _pos.y - charaMoveY,
                       Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear,
                       Constants.ITWEEN_PARAM_TIME, animationTime,
                       Constants.ITWEEN_PARAM_DELAY, ratio,
                       Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
                       Constants.ITWEEN_PARAM_ON_START_PARAMS, objImage,
                       Constants.ITWEEN_PARAM_ON_START_TARGET, gameObject,
                        Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteStatusDown",
                       Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, objImage,
                       Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));

            }


        }

        /// <summary>
        /// ランダムに取得して重複しない位置を取得する
        /// </summary>
        /// <returns>The position non overlap.</returns>
        /// <param name="posList">Position list.</param>
        private float GetPosNonOverlap(List<float> posList)
        {
            // Collects the slots not yet in posList; equal float values are treated as taken.
            List<float> disablePosList = new List<float>();

            for (int i = 0; i < arrowDifXPointList.Count; i++)
            {
                if (!posList.Contains(arrowDifXPointList[i]))
                {
                    disablePosList.Add(arrowDifXPointList[i]);
                }
            }

            // Random pick among the free slots; the int Range excludes Count, so the index stays
            // in bounds when at least one slot is free.
            return disablePosList[UnityEngine.Random.Range(0, disablePosList.Count)];
        }


        /// <summary>
        /// 下に下がるアニメーション開始時処理
        /// </summary>
        /// <param name="obj">Object.</param>
        public void OnStartStatusDown(GameObject obj)
        {
            // The name set at spawn tells lines, shown at half alpha, apart from arrows, shown
            // opaque.
            if (obj.name == "objLine")
            {
                obj.GetComponent<Image>().color = translucentColor;
            }
            else
            {
                obj.GetComponent<Image>().color = defaultColor;
            }
            // Raised only when a tween actually starts; with delays shorter than animationTime,
            // every object has started before the first one completes.
            effectCount++;
        }

        /// <summary>
        /// 下に下がるアニメーション終了時処理
        /// </summary>
        /// <param name="obj">Object.</param>
        public void OnCompleteStatusDown(GameObject obj)
        {
            // Each falling object removes itself when its tween completes.
            Destroy(obj);
            effectCount--;
            // Zero means every spawned arrow and line has finished, so the effect ends here.
            if (effectCount == 0)
            {
                if (isFadeIsEnd)
                {
                    // Deferred fade-out; OnCompleteFadeOUt then runs the callback and the
                    // teardown.
                    iTween.ValueTo(objHeart,
                        iTween.Hash(
                            Constants.ITWEEN_PARAM_FROM, 1f,
                            Constants.ITWEEN_PARAM_TO, 0f,
                            Constants.ITWEEN_PARAM_TIME, animationHeartFadeOutTime,
                            Constants.ITWEEN_PARAM_ON_UPDATE, new Action<object>((newValue) => OnUpdateAlpha(objHeart, (float)newValue)),
                            Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject,
                              Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOUt",
                              Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
                }
                else
                {
                    // A null callback is allowed; the teardown still runs.
                    if (callback != null)
                    {
                        callback();
                    }
                    // The cover is not a child of this object, so it is destroyed explicitly
                    // before this GameObject.
                    Destroy(coverImage.gameObject);
                    coverImage = null;
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// End of the deferred fade-out path: runs the callback, then destroys the cover copy and
        /// this effect object, the same teardown as the non-fade branch.
        /// </summary>
        public void OnCompleteFadeOUt()
        {
            if (callback != null)
            {
                callback();
            }
            Destroy(coverImage.gameObject);
            coverImage = null;
            Destroy(gameObject);
        }

    }
}
