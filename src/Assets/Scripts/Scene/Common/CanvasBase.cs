/*
 * Base class for navigation canvases that slide in and out. Awake connects the back button to
 * PopCanvas on the Navigation component of "CanvasNavigation", makes the canvas panel transparent,
 * and parks the root object one reference width to the right and the title one width to the left.
 * Slidein tweens both to x=0, and Slideout sends them back off-screen. iTween calls the named
 * completion handlers on this game object, and those run every callback registered through
 * CallbackFinishSlidein or CallbackFinishSlideout.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;
using StansAssets.Animation;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(RectTransform))]
public class CanvasBase : PriveFenClientBaseBehaviour
{
    public delegate void setCallbackFinishSlidein();
    protected setCallbackFinishSlidein callbackFinishSlidein;

    public delegate void setCallbackFinishSlideout();
    protected setCallbackFinishSlideout callbackFinishSlideout;

    protected Navigation navigationScript;

    [SerializeField]
    protected Canvas canvas;

    [SerializeField]
    protected GameObject titleObject;

    [SerializeField]
    protected GameObject rootObject;

    protected Button backButton = null;

    protected virtual void Awake()
    {
        // GameObject.Find returns null when no object has this name, and GetComponent then throws,
        // so every scene using these canvases needs CanvasNavigation.
        navigationScript = GameObject.Find("CanvasNavigation").GetComponent<Navigation>();
        // The path is relative to this canvas; a canvas without this child gets no back button.
        Transform backTransform = transform.FindChild("Mask/RootObject/ButtonBack");
        if (backTransform != null)
        {
            backButton = backTransform.gameObject.GetComponent<Button>();
            if (backButton != null)
            {
                backButton.onClick.AddListener(() =>
                {
                    if (navigationScript != null)
                    {
                        SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
                        navigationScript.PopCanvas();
                    }
                });
            }
        }

        // それぞれのUIオブジェクトのスライドイン・アウトする位置を、画面の外側にする
        CanvasScaler canvasScaler = null;
        RectTransform rt = null;
        RectTransform titleRt = null;

        if (canvas != null) {
            canvasScaler = canvas.GetComponent<CanvasScaler>();

            Transform paneltTransform = canvas.gameObject.transform.FindChild("Panel");
            if (paneltTransform != null)
            {
                Image panel = paneltTransform.gameObject.GetComponent<Image>();
                if (panel != null)
                {
                    // Only the colour is cleared; the Image component itself stays on the panel.
                    panel.color = Color.clear;
                }
            }
        }
        if (rootObject != null) {
            rt = rootObject.GetComponent<RectTransform>();
        }
        if (titleObject != null) {
            titleRt = titleObject.GetComponent<RectTransform>();
        }

        // ここで初回の位置座標を設定。
        if (canvasScaler != null)
        {
            // Example: a reference width of 750 puts the root at x=750 and the title at x=-750,
            // just off each side of the screen, while y keeps its authored value.
            if (rootObject != null)
            {
                Vector2 pos = rt.anchoredPosition;
                pos.x = (float)canvasScaler.referenceResolution.x;
                rootObject.GetComponent<RectTransform>().anchoredPosition= pos;
            }

            if (titleObject != null)
            {
                Vector2 pos = titleRt.anchoredPosition;
                pos.x = (float)(-canvasScaler.referenceResolution.x);
                titleObject.GetComponent<RectTransform>().anchoredPosition= pos;
            }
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

    /// <summary>
    /// タイトルを表示する
    /// </summary>
    protected virtual void SetTitle()
    {

    }

    public virtual void Init()
    {

        
    }

    protected virtual void OnDestroy()
    {
        GFTLog.D("OnDestroy: " + this.name, true);
    }

    public virtual void Slidein()
    {
        // The title tween has no completion handler; both tweens share ANIMATION_TIME, so the
        // root's completion marks the end of the whole slide.
        iTween.MoveTo(this.titleObject, iTween.Hash(
             "x", 0f,
             "time", Constants.ANIMATION_TIME,
             "isLocal", true
         ));

        iTween.MoveTo(this.rootObject, iTween.Hash(
             "x", 0f,
             "time", Constants.ANIMATION_TIME,
             "isLocal", true,
             "oncomplete", "CompleteSlideinHandler",
             "oncompletetarget", this.gameObject
         ));
    }

    public virtual void Slideout()
    {
        // Throws if canvas is unset or has no CanvasScaler, unlike Awake, which checks both.
        CanvasScaler canvasScaler = this.canvas.GetComponent<CanvasScaler>();

        iTween.MoveTo(this.titleObject, iTween.Hash(
             "x", -canvasScaler.referenceResolution.x,
             "time", Constants.ANIMATION_TIME,
             "isLocal", true
         ));

        iTween.MoveTo(this.rootObject, iTween.Hash(
             "x", canvasScaler.referenceResolution.x,
             "time", Constants.ANIMATION_TIME,
             "isLocal", true,
             "oncomplete", "CompleteSlideoutHandler",
             "oncompletetarget", this.gameObject
         ));
    }

    /// <summary>
    /// スクロールに制限を掛けます。
    /// </summary>
    public virtual void ScrollLock() { }

    /// <summary>
    /// スクロールのロックを解除します。
    /// </summary>
    public virtual void ScrollUnlock() { }

    public void CallbackFinishSlidein(setCallbackFinishSlidein callback)
    {
        // Uses +=, so each registration adds another call; nothing here removes them, and
        // registering the same method twice makes it run twice.
        this.callbackFinishSlidein += callback;
    }
    public void CallbackFinishSlideout(setCallbackFinishSlideout callback)
    {
        this.callbackFinishSlideout += callback;
    }
    ///---------------------------------------------------

    protected void CompleteSlideinHandler()
    {
        // iTween finds this method by its name string, so renaming it silently stops the
        // callbacks.
        if (this.callbackFinishSlidein != null)
        {
            this.callbackFinishSlidein();
        }
    }
    protected void CompleteSlideoutHandler()
    {
        if (this.callbackFinishSlideout != null)
        {
            this.callbackFinishSlideout();
        }
    }
}
