/*
 * Base class for result-screen canvases. Awake clears both animation flags and finds the
 * navigation root for the active scene. In "Result" that is the ResultNavigation on
 * CanvasResultNavigation, and in "Navigation" it is the GachaResultNavigation on an instantiated
 * CanvasGachaNavigation. StartAnimation slides the root in from x=750 and sets both flags;
 * SlideOut and Hide move it off the left or right edge and then call the one registered callback.
 * This class sets the flags to true but never clears them.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using StansAssets.Animation;


[RequireComponent(typeof(RectTransform))]
public class CanvasResultBase : PriveFenClientBaseBehaviour
{
    /// コールバック処理を行うための処理
    public delegate void setCallbackFinishSlideout();
    protected setCallbackFinishSlideout callbackFinishSlideout;

    /// UI要素のナビゲーションコンポーネント
    protected ResultNavigation navigationScript;

    /// UI要素のガシャ結果ナビゲーションコンポーネント
    protected GachaResultNavigation gachaNavigationScript;
    /// <summary>
    /// Maps scene names to the root object names that Awake searches for.
    /// </summary>
    private System.Collections.Generic.Dictionary<string , string> rootSceneInfo = new System.Collections.Generic.Dictionary<string, string>{
        {"Navigation" , "CanvasGachaNavigation"},
        {"Result" , "CanvasResultNavigation"}
    };

    /// UI要素の親キャンバス
    [SerializeField]
    protected Canvas canvas;

    /// RootオブジェクトのUI要素
    [SerializeField]
    protected GameObject rootObject;

    /// 演出が実行中であるかを判定する
    protected bool isAnimating;

    /// 演出中の移動が実行中であるかを判定する
    protected bool isMovementAnimating;

    public bool IsAnimating
    {
        get
        {
            return isAnimating;
        }
    }

    public bool IsMoving
    {
        get
        {
            return isMovementAnimating;
        }
    }

    protected virtual void Awake()
    {
        isAnimating = false;
        isMovementAnimating = false;
        if (SceneManager.GetActiveScene().name.Equals("Result"))
        {
            // Find returns null when no root object has that name, and GetComponent then throws.
            navigationScript = GameObjectHelper.GetRootObjects(true).Find(c => c.name == this.rootSceneInfo[SceneManager.GetActiveScene().name]).GetComponent<ResultNavigation>();
        }
        else if (SceneManager.GetActiveScene().name.Equals("Navigation"))
        {
            // Unity names instantiated objects with a "(Clone)" suffix, so the gacha navigation is
            // expected as a spawned copy of the prefab.
            gachaNavigationScript = GameObjectHelper.GetRootObjects(true).Find(c => c.name == this.rootSceneInfo[SceneManager.GetActiveScene().name] + "(Clone)").GetComponent<GachaResultNavigation>();
        }
    }

    // Use this for initialization
    protected virtual void Start()
    {

    }

    // Update is called once per frame
    protected virtual void Update()
    {

    }

    protected string ptText(string value)
    {
        // Wraps the value in a rich-text colour tag, which only renders on Text components that
        // have rich text enabled.
        return "<color=#ffcc00>" + value + "</color>";
    }

    /// <summary>
    /// Picks a denominator from the total's bracket, with upper bounds exclusive. Example: 3000
    /// returns 1000; 500 returns 500 because 500 is not below 500; negative totals return 75.
    /// </summary>
    protected float DenominatorCount(int totalCount)
    {
        if (totalCount < 500) {
            return 75; 
        } else if (totalCount < 1000) {
            return 500;
        } else if (totalCount < 5000) {
            return 1000;
        } else if (totalCount < 20000) {
            return 4000;
        } else if (totalCount < 50000) {
            return 6000;
        } else if (totalCount < 100000) {
            return 7500;
        } else if (totalCount < 200000) {
            return 15000;
        } else {
            return 20000;
        }
    }

    /// <summary>
    /// アニメーション実行
    /// </summary>
    public virtual void StartAnimation()
    {
        this.rootObject.SetActive(true);
        this.isAnimating = true;
        this.isMovementAnimating = true;
        // MoveFrom places the root at local x=750 and tweens it back to its authored position,
        // then calls CompleteSlideInHandler, which subclasses override to react.
        iTween.MoveFrom(this.rootObject, iTween.Hash(
             "x", 750f,
             "time", Constants.ANIMATION_TIME,
             "isLocal", true,
             "oncomplete", "CompleteSlideInHandler",
             "oncompletetarget", this.gameObject
         ));
    }

    /// <summary>
    /// アニメーションの再生を終わらせる
    /// </summary>
    public virtual void CancelAnimation()
    {
    }

    /// <summary>
    /// スクリプトを用いて初期位置まで移動したときに呼ばれる処理
    /// </summary>
    protected virtual void CompleteSlideInHandler()
    {
    }

    // スライドアウトさせる
    public virtual void SlideOut()
    {
        this.isMovementAnimating = true;
        CanvasScaler canvasScaler = this.canvas.GetComponent<CanvasScaler>();

        // SlideOut leaves to the left, while Hide below leaves to the right; both end in
        // CompleteSlideoutHandler.
        iTween.MoveTo(this.rootObject, iTween.Hash(
             Constants.ITWEEN_PARAM_X, -canvasScaler.referenceResolution.x,
             Constants.ITWEEN_PARAM_TIME, Constants.ANIMATION_TIME,
             "isLocal", true,
             Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteSlideoutHandler",
             Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
         ));
    }

    // 非表示させる
    public virtual void Hide()
    {
        this.isMovementAnimating = true;
        CanvasScaler canvasScaler = this.canvas.GetComponent<CanvasScaler>();

        iTween.MoveTo(this.rootObject, iTween.Hash(
             Constants.ITWEEN_PARAM_X, canvasScaler.referenceResolution.x,
             Constants.ITWEEN_PARAM_TIME, Constants.ANIMATION_TIME,
             "isLocal", true,
             Constants.ITWEEN_PARAM_ON_COMPLETE, "CompleteSlideoutHandler",
             Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
         ));
    }

    public void CallbackFinishSlideout(setCallbackFinishSlideout callback)
    {
        // Assignment replaces any earlier callback, unlike CanvasBase, which adds to the list.
        this.callbackFinishSlideout = callback;
    }
    ///---------------------------------------------------
    protected void CompleteSlideoutHandler()
    {
        if (this.callbackFinishSlideout != null)
        {
            this.callbackFinishSlideout();
        }
    }
}
