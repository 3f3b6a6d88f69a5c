/*
 * Builds and shows the battle tutorial pop-up screens, with one static ShowBattle factory per
 * screen. Each factory asks ModalBase.Show for the "ModalTutorial" view and casts it to this
 * class. It then fills the title, sub text, image and body through SetupModel, keeps only the OK
 * button, and copies the close callback from the options. Last, it hands OpenTransition to
 * CoroutineCommon.CallWaitForOneFrame. A null title, sub text, body or image entry hides that
 * element, so each screen shows only the parts it supplies. A button press plays a sound, then
 * either closes the modal through CloseTransition with the stored callback or, when auto close is
 * off, only calls that callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ModalBase subclass whose serialized UI references are configured by the static factories
/// below; useAutoClose, Show, OpenTransition and CloseTransition come from ModalBase.
/// </summary>
public class ModalTutorial : ModalBase
{
    /* メンバー変数 */
    /// <summary>画像ファイルの辞書</summary>
    Dictionary<TutorialImageNum, string> tutorialImageResDictonary = new Dictionary<TutorialImageNum, string>() {
        { TutorialImageNum.IMAGE1_1,    null },
        { TutorialImageNum.IMAGE1_2,    "No1" },
        { TutorialImageNum.IMAGE1_3,    "No2" },
        { TutorialImageNum.IMAGE1_4,    null },
        { TutorialImageNum.IMAGE1_5,    "No3" },
        { TutorialImageNum.IMAGE1_6,    null },
        { TutorialImageNum.IMAGE1_7,    "No4" },
        { TutorialImageNum.IMAGE1_8,    null },
        { TutorialImageNum.IMAGE1_9,    null },
        { TutorialImageNum.IMAGE1_10,    "No5" },
        { TutorialImageNum.IMAGE1_11,   null },
        { TutorialImageNum.IMAGE1_12,   null },
        { TutorialImageNum.IMAGE1_13,    null },
        { TutorialImageNum.IMAGE1_14,   "No16" },
        { TutorialImageNum.IMAGE1_15,   null },
        { TutorialImageNum.IMAGE1_16,   null },
        { TutorialImageNum.IMAGE2_1,    "No6" },
        { TutorialImageNum.IMAGE2_2,    "No7" },
        { TutorialImageNum.IMAGE2_3,   null },
        { TutorialImageNum.IMAGE2_4,    "No8" },
        { TutorialImageNum.IMAGE2_5,    "No9" },
        { TutorialImageNum.IMAGE2_6,    null },
        { TutorialImageNum.IMAGE2_7,    null },
        { TutorialImageNum.IMAGE2_8,    null },
        { TutorialImageNum.IMAGE2_9,   "No17" },
        { TutorialImageNum.IMAGE2_10,  "No10" },
        { TutorialImageNum.IMAGE2_11,   null },
        { TutorialImageNum.IMAGE2_12,   null },
        { TutorialImageNum.IMAGE2_13,  null },
        { TutorialImageNum.IMAGE2_14,  "No18" },
    };

    /// <summary>
    /// Container for the title; SetupTitleText toggles it as a whole and writes the string into its
    /// child named "TextTitle".
    /// </summary>
    [SerializeField]
    GameObject titleGroup;
    /// <summary>
    /// Deactivated together with subText when a screen passes no sub text; SetupSubText does not
    /// activate it when sub text is present.
    /// </summary>
    [SerializeField]
    GameObject subSeparator;
    /// <summary>
    /// Optional secondary text, activated and filled only when a factory passes a non-null sub
    /// string.
    /// </summary>
    [SerializeField]
    Text       subText;
    /// <summary>
    /// Receives a Sprite built at runtime from a texture loaded under "Tutorial/Texture/"; its
    /// GameObject is deactivated for screens whose dictionary entry is null.
    /// </summary>
    [SerializeField]
    Image      mainImage;
    /// <summary>
    /// Deactivated together with mainText when the body string is null.
    /// </summary>
    [SerializeField]
    GameObject mainSeparator;
    /// <summary>
    /// Body text; recap screens switch its alignment to upper left through SetupBodyAlignment
    /// before the text is set.
    /// </summary>
    [SerializeField]
    Text       mainText;
    /// <summary>
    /// Parent of the children "ButtonOk" and "ButtonClose"; SetupOkButton and SetupCloseButton each
    /// hide one child, and SetupNoButton hides the whole group.
    /// </summary>
    [SerializeField]
    GameObject closeButtonGroup;
    /// <summary>
    /// Callback run when the button is clicked; only UpdateContent assigns it, and only from the
    /// options, so it keeps its previous value (null by default) when the options supply none.
    /// </summary>
    Action closeButtonDelegate;

    /// <summary>
    /// 表示画像の列挙体
    /// </summary>
    private enum TutorialImageNum
    {
        /// <summary>
        /// One value per tutorial screen, each used by exactly one factory: 16 values in the 1_
        /// group and 14 in the 2_ group. tutorialImageResDictonary holds an entry for all 30, which
        /// it must, because SetupBodyImage reads it with the indexer, which throws
        /// KeyNotFoundException for a missing key.
        /// </summary>
        IMAGE1_1, IMAGE1_2, IMAGE1_3, IMAGE1_4, IMAGE1_5, IMAGE1_6, IMAGE1_7, IMAGE1_8, IMAGE1_9, IMAGE1_10, IMAGE1_11, IMAGE1_12, IMAGE1_13, IMAGE1_14, IMAGE1_15, IMAGE1_16,
        /// <summary>
        /// The enum is private and its values are never converted to numbers, so order does not
        /// matter. Adding a screen means adding a value here, a dictionary entry (null for no
        /// image) and a matching ShowBattle factory.
        /// </summary>
        IMAGE2_1, IMAGE2_2, IMAGE2_3, IMAGE2_4, IMAGE2_5, IMAGE2_6, IMAGE2_7, IMAGE2_8, IMAGE2_9, IMAGE2_10, IMAGE2_11, IMAGE2_12, IMAGE2_13, IMAGE2_14
    };

    /* バトルチュートリアルモーダル */
    /// <summary>
    /// バトルチュートリアル: チュートリアルバトルガイド
    /// </summary>
    public static ModalTutorial ShowBattle1_1(ModalTutorialOptions options = null)
    {
        // The view returned for "ModalTutorial" must carry this component, or each cast below
        // throws InvalidCastException. The steps run in a fixed order: content, then the OK
        // button, then the close callback from options. The open transition is passed last as a
        // callback to CoroutineCommon.CallWaitForOneFrame rather than called inline. Here the
        // title is set, the sub text is null and IMAGE1_1 maps to null, so subText, subSeparator
        // and mainImage are hidden.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "バトルを覚えよう！", 
            null, 
            TutorialImageNum.IMAGE1_1, 
            "レッスン用のキャラクターで\n" + TextUtil.TextYellow("バトル") + "の練習をしよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        // The caller gets the configured modal; the button behaviour is already fixed by
        // closeButtonDelegate and by the inherited useAutoClose.
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ピースタップガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_2(ModalTutorialOptions options = null)
    {
        // Same sequence as ShowBattle1_1; IMAGE1_2 maps to "No1", so an image is loaded from
        // "Tutorial/Texture/No1". Only the sub text is hidden.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "ピースの操作", 
            null, 
            TutorialImageNum.IMAGE1_2, 
            TextUtil.TextYellow("ピース") + "を" + TextUtil.TextYellow("タップ") + "して消してみよう！\n" + 
            "一つ消すと隣り合う同じ色のピースも\n" + 
            "一緒に消えていくよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
        
    }

    /// <summary>
    /// バトルチュートリアル: 攻撃方法ガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_3(ModalTutorialOptions options = null)
    {
        // IMAGE1_3 maps to "No2". The body joins TextUtil.TextYellow segments with plain text into
        // three lines separated by "\n".
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "攻撃方法", 
            null, 
            TutorialImageNum.IMAGE1_3, 
            "消した" + TextUtil.TextYellow("ピース") + "と" + TextUtil.TextYellow("同じ属性") + "の\n" + 
            "キャラクターが敵を攻撃してくれるよ！\n" + 
            "残り時間でたくさんの" + TextUtil.TextYellow("ピース") + "を" + TextUtil.TextYellow("タップ") + "してみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 総合ガイド１
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_4(ModalTutorialOptions options = null)
    {
        // A recap screen: SetupBodyAlignment runs first so the numbered lines read from the upper
        // left. SetupModel never touches alignment, so either order would give the same result.
        // IMAGE1_4 has no image.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupBodyAlignment(TextAnchor.UpperLeft);
        ((ModalTutorial)modalView).SetupModel(
            "おさらい",  
            null, 
            TutorialImageNum.IMAGE1_4, 
            "①ピースは" + TextUtil.TextYellow("タップ") + "して消す\n" + 
            "②消したピースと" + TextUtil.TextYellow("同じ色の") + "キャラが攻撃\n" + 
            "③時間内に消せば消すほど大ダメージ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ターンバトルガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_5(ModalTutorialOptions options = null)
    {
        // IMAGE1_5 maps to "No3"; the body runs to four lines.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "ターン制バトル",  
            null, 
            TutorialImageNum.IMAGE1_5, 
            TextUtil.TextYellow("ピース") + "を消して敵を攻撃すると\n" + 
            "今度は敵が" + TextUtil.TextYellow("反撃") + "してくるよ！\n" + 
            TextUtil.TextYellow("交互に") + "攻撃し合い、HPをゼロにすれば\n" + 
            "敵を倒すことができるよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ピースタップガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_6(ModalTutorialOptions options = null)
    {
        // Title and sub text are both null and IMAGE1_6 has no image, so titleGroup, subText,
        // subSeparator and mainImage are hidden, leaving only the body and the OK button.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE1_6, 
            "それじゃあ、同じように" + TextUtil.TextYellow("ピース") + "を\n" + 
            TextUtil.TextYellow("タップ") + "して敵を攻撃してみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 回復ガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_7(ModalTutorialOptions options = null)
    {
        // IMAGE1_7 maps to "No4". The body ends with a trailing "\n", which leaves an empty last
        // line in mainText.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "回復ピース",  
            null, 
            TutorialImageNum.IMAGE1_7, 
            "敵の攻撃を受けて" + TextUtil.TextYellow("HP") + "が減ってしまったね。\n" + 
            "でも大丈夫！\n" + 
            TextUtil.TextYellow("回復ピース") + "を消せば全てのキャラクターの\n" + 
            TextUtil.TextYellow("HP") + "を回復できるよ！\n"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ピースタップガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_8(ModalTutorialOptions options = null)
    {
        // Body only, with no title and no image; the "\n\n" puts a blank line between the two
        // paragraphs.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE1_8, 
            "キャラクターの" + TextUtil.TextYellow("HP") + "が回復したね！\n" + 
            TextUtil.TextYellow("回復ピース") + "も消せば消すほど効果が\n" +
            "大きくなるよ！\n\n" + 
            "それじゃあ、このまま" + TextUtil.TextYellow("バトル") + "を\n" + 
            "進めてみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 総合ガイド２
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_9(ModalTutorialOptions options = null)
    {
        // Another left-aligned recap with no image; the highlighted segments sit inside numbered
        // lines.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupBodyAlignment(TextAnchor.UpperLeft);
        ((ModalTutorial)modalView).SetupModel(
            "おさらい",  
            null, 
            TutorialImageNum.IMAGE1_9, 
            "①交互に攻撃し、敵の" + TextUtil.TextYellow("HP") + "をゼロにできれば勝利！\n" + 
            "②" + TextUtil.TextYellow("回復ピース") + "を消せば味方の" + TextUtil.TextYellow("HP") + "が回復！\n" + 
            "③" + TextUtil.TextYellow("回復ピース") + "も消せば消すほど効果大！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 基礎知識：コンボ説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_10(ModalTutorialOptions options = null)
    {
        // IMAGE1_10 maps to "No5"; the title is set and the sub text is hidden.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "コンボ",  
            null, 
            TutorialImageNum.IMAGE1_10, 
            "3つ以上つながったピースを連続で消すと\n" + 
            TextUtil.TextYellow("コンボ") + "が発生！\n" + 
            TextUtil.TextYellow("コンボ") + "が続けば続くほど\n" + 
            "ダメージ量がアップするよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 基礎知識：コンボでの打撃ガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_11(ModalTutorialOptions options = null)
    {
        // Body only: title, sub text and image are all absent.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE1_11, 
            "強力ボスに" + TextUtil.TextYellow("コンボ") + "で\n" + 
            "攻撃してみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 基礎知識：コンボのおさらい
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_12(ModalTutorialOptions options = null)
    {
        // Left-aligned recap with two lines. The second line is highlighted as a whole by a single
        // TextUtil.TextYellow call.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupBodyAlignment(TextAnchor.UpperLeft);
        ((ModalTutorial)modalView).SetupModel(
            "おさらい",  
            null, 
            TutorialImageNum.IMAGE1_12, 
            "①3つ以上つながったピースを続けて消すとコンボ発生！\n" +
            "②" + TextUtil.TextYellow("コンボが続けば続くほどダメージアップ！")
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 基礎知識：ランクガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_13(ModalTutorialOptions options = null)
    {
        // Body only; "\n\n" separates the first line from the rest.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE1_13, 
            TextUtil.TextYellow("ランクアップ") + "おめでとう！\n\n" + 
            "ランクが上がると\n" + 
            "体力やコストの上限がアップするよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 基礎知識：リミッターガイド
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_14(ModalTutorialOptions options = null)
    {
        // The first factory that passes sub text, so SetupSubText activates and fills subText.
        // IMAGE1_14 maps to "No16".
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "リミッター",
            "キャラクターには" + TextUtil.TextYellow("リミッター") + "が\n" + "存在するよ！",
            TutorialImageNum.IMAGE1_14, 
            "クエストに連れて行くたびに\n" + 
            TextUtil.TextYellow("リミッター") + "がアップするよ！\n" + 
            TextUtil.TextYellow("リミッター") + "が100%になると\n" + 
            "キャラの能力をアップする" + TextUtil.TextYellow("スフィア") + "が\n" + 
            "手に入ったり、\n" + 
            TextUtil.TextYellow("リミッター率") + "が高いキャラをクエストに\n" + 
            "連れて行くと" + TextUtil.TextYellow("リミッター報酬") + "を\n" + 
            "ゲットできることがあるよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 次のバトルへ
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_15(ModalTutorialOptions options = null)
    {
        // Body only; title, sub text and image are all hidden.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE1_15, 
            "良い調子だね！\n" + 
            "この調子で\n" + 
            "次のクエストに進んでみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 助っ人説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle1_16(ModalTutorialOptions options = null)
    {
        // Body only, two lines.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE1_16, 
            "他のユーザーのキャラクターを\n" + 
            TextUtil.TextYellow("助っ人") + "として連れて行くことができるよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ミラクルピース説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_1(ModalTutorialOptions options = null)
    {
        // Starts the 2_ group; IMAGE2_1 maps to "No6".
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "ミラクルピース",  
            null, 
            TutorialImageNum.IMAGE2_1, 
            "5つ以上つながったピースを消すと\n" + 
            TextUtil.TextYellow("ミラクルピース") + "ができるよ！\n" + 
            TextUtil.TextYellow("ミラクルピース") + "を作ってみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ミラクルピース説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_2(ModalTutorialOptions options = null)
    {
        // IMAGE2_2 maps to "No7". The tab indentation on some source lines lies outside the string
        // literals, so it does not reach the displayed text.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "ミラクルピース",  
            null, 
            TutorialImageNum.IMAGE2_2, 
            TextUtil.TextYellow("ミラクルピース") + "はタップして\n" + 
            "消すことができるよ！\n" +
			"隣接する全方向のピースとそれにつな\n" + 
			"がっている同じ色のピースも消すことが\n" + 
            "できるよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: おさらい
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_3(ModalTutorialOptions options = null)
    {
        // Left-aligned recap with no image. The literal "② " carries a space after the number,
        // which the other numbered lines do not.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupBodyAlignment(TextAnchor.UpperLeft);
        ((ModalTutorial)modalView).SetupModel(
            "おさらい",  
            null, 
            TutorialImageNum.IMAGE2_3, 
            "①5つ以上つながったピースを消すと\n" + 
            TextUtil.TextYellow("ミラクルピース") + "が生成！\n" +
            "② " + TextUtil.TextYellow("ミラクルピース") + "はタップで消せる\n" + 
			"③消すと隣接するピースと、それにつな\n" + 
			"がっている同じ色のピースも消せる！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 属性説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_4(ModalTutorialOptions options = null)
    {
        // IMAGE2_4 maps to "No8".
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "属性",  
            null, 
            TutorialImageNum.IMAGE2_4, 
            "キャラや敵には" + TextUtil.TextYellow("属性") + "があるよ！\n" + 
            "キャラはアイコンのマーク\n" + 
            "敵はHPのゲージのマークで\n" + 
            TextUtil.TextYellow("属性") + "を確認できるよ！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 属性説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_5(ModalTutorialOptions options = null)
    {
        // IMAGE2_5 maps to "No9"; the body wraps its sentences with explicit "\n" breaks.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "属性",  
            null, 
            TutorialImageNum.IMAGE2_5, 
            TextUtil.TextYellow("属性") + "には" + TextUtil.TextYellow("相性") + "があるよ！\n" + 
            "有利な" + TextUtil.TextYellow("属性") + "で攻撃すると大ダメージを与\n" + 
            "えることができるよ。\n" + 
            "不利な" + TextUtil.TextYellow("属性") + "だとダメージが減少しちゃう\n" +
            "から気をつけよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 属性説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_6(ModalTutorialOptions options = null)
    {
        // Uses TextUtil.TextRed and TextUtil.TextBlue instead of TextYellow for the two
        // highlighted terms; IMAGE2_6 has no image.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "属性",  
            null, 
            TutorialImageNum.IMAGE2_6, 
            TextUtil.TextRed("火属性") + "の敵を狙って\n" + 
            "相性の良い" + TextUtil.TextBlue("水属性") + "のキャラで\n" + 
            "攻撃してみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 属性説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_7(ModalTutorialOptions options = null)
    {
        // Same red/blue highlighting as ShowBattle2_6; no image.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "属性",  
            null, 
            TutorialImageNum.IMAGE2_7, 
            "これで" + TextUtil.TextRed("火属性") + "の敵を集中的に狙って\n" + 
            "攻撃できるよ！\n" + 
            "有利な" + TextUtil.TextBlue("水属性") + "のピースをたくさん\n" + 
            "消してみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 属性説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_8(ModalTutorialOptions options = null)
    {
        // Red/blue highlighting on a two-line body; no image.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "属性",  
            null, 
            TutorialImageNum.IMAGE2_8, 
            TextUtil.TextBlue("「水」属性") + "のキャラが" + TextUtil.TextRed("「火」属性") + "の敵に\n" + 
            "大ダメージを与えたね！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: 種族説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_9(ModalTutorialOptions options = null)
    {
        // Passes both sub text and body, and IMAGE2_9 maps to "No17", so every element of the
        // layout is shown.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "種族",
            "属性以外に" + TextUtil.TextBlue("種族") + "にも相性があるよ！\n" + 
            "属性と同じように与えるダメージが\n" +
            "変化するよ！",
            TutorialImageNum.IMAGE2_9, 
            TextUtil.TextYellow("種族") + "の相性に不利な相性は無いよ。\n" +
            "属性の相性と" + TextUtil.TextYellow("種族") + "の相性は効果が重複す\n" + 
            "るので、意識して攻撃しよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: スキル説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_10(ModalTutorialOptions options = null)
    {
        // Sub text and body are both set; IMAGE2_10 maps to "No10".
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "スキル",
            "最後にとっておきの必殺技を教えるよ！\n" + 
            "キャラはそれぞれ" + TextUtil.TextYellow("スキル") + "を\n" +
            "もっているよ！",
            TutorialImageNum.IMAGE2_10, 
            TextUtil.TextYellow("スキル") + "ゲージが満タンになって\n" +
            "TAP!の合図がでたらアイコンをタップ\n" + 
            "して" + TextUtil.TextYellow("スキル") + "を発動してみよう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: スキル説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_11(ModalTutorialOptions options = null)
    {
        // Title and body only; IMAGE2_11 has no image.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            "スキル",  
            null, 
            TutorialImageNum.IMAGE2_11, 
            "キャラクターの強力な" + TextUtil.TextYellow("スキル") + "で\n" + 
            "敵が全滅したね！\n\n" +
            "キャラクターによって" + TextUtil.TextYellow("スキル") + "に\n" + 
            "特徴があるからうまくつかいこなそう！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: おさらい
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_12(ModalTutorialOptions options = null)
    {
        // Left-aligned recap of three numbered lines; no image.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupBodyAlignment(TextAnchor.UpperLeft);
        ((ModalTutorial)modalView).SetupModel(
            "おさらい",  
            null, 
            TutorialImageNum.IMAGE2_12, 
            "①" + TextUtil.TextYellow("属性") + "と" + TextUtil.TextYellow("種族") + "は相性を考えて攻撃！\n" +
            "②" + TextUtil.TextYellow("スキル") + "ゲージMAXで" + TextUtil.TextYellow("スキル") + "発動のチャンス\n" + 
            "③キャラアイコンをタップで" + TextUtil.TextYellow("スキル") + "発動！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: チュートリアル終了
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_13(ModalTutorialOptions options = null)
    {
        // Title, sub text and image are all absent; this screen has the longest body, with "\n\n"
        // paragraph breaks.
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,  
            null, 
            TutorialImageNum.IMAGE2_13, 
            "お疲れさま！\n" +
            "これで" + TextUtil.TextYellow("ギフトプラネット") + "の基本的な\n" + 
            "説明はおしまいだよ！\n\n" +
             "また分からないことがあったら\n" + 
            TextUtil.TextYellow("ヘルプ") + "を確認してみてね。\n\n" + 
            "チュートリアルで獲得した\n" + 
            "クリスタルは強力なキャラを獲得できる\n" +
            "「" + TextUtil.TextYellow("ガチャ") + "」などで使用できるから\n" + 
            "試してみてね！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// バトルチュートリアル: ギフト説明
    /// </summary>
    /// <param name="options">options.</param>
    public static ModalTutorial ShowBattle2_14(ModalTutorialOptions options = null)
    {
        // The only factory with a null title but non-null sub text, so titleGroup is hidden while
        // subText is shown. IMAGE2_14 maps to "No18".
        ModalBase modalView = ModalBase.Show("ModalTutorial", null, null, options);
        ((ModalTutorial)modalView).SetupModel(
            null,
            "このアプリの最大の魅力はやっぱり\n" +
            "「" +  TextUtil.TextYellow("ギフト") + "」\n" +
            "ギフトは" + TextUtil.TextYellow("マルチプレイ") + "の報酬や\n" +
            "期間限定の" + TextUtil.TextYellow("ガチャのおまけ") + "などで\n" + 
            "獲得できるからチャレンジしてみてね！", 
            TutorialImageNum.IMAGE2_14, 
            "それじゃ" + TextUtil.TextYellow("ギフトプラネット") + "の旅へ\n" + 
            "出発！"
        );
        ((ModalTutorial)modalView).SetupOkButton();
        ((ModalTutorial)modalView).UpdateContent(options);

        // コルーチン起動
        CoroutineCommon.CallWaitForOneFrame(
            () =>
            {
                ((ModalTutorial)modalView).OpenTransition(null);
            }
        );
        return (ModalTutorial)modalView;
    }

    /// <summary>
    /// 更新：コンテンツ情報
    /// </summary>
    /// <param name="options">options.</param>
    private void UpdateContent(ModalTutorialOptions options = null)
    {
        // Null options, or options whose closeButtonDelegate is null, leave the stored callback
        // unchanged.
        if (options != null)
        {
            if (options.closeButtonDelegate != null)
            {
                // Stored for OnClickCloseButton. It is assigned after SetupOkButton, which does
                // not read it, so this ordering has no effect on the layout.
                closeButtonDelegate = options.closeButtonDelegate;
            }
        }
    }

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    public void OnClickCloseButton()
    {
        // The close sound plays on every click, before either branch.
        SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
        // useAutoClose is inherited from ModalBase and decides whether this click closes the modal
        // itself.
        if (this.useAutoClose)
        {
            // The callback is passed to CloseTransition even when it is null; when and whether it
            // runs is up to ModalBase.
            this.CloseTransition(this.closeButtonDelegate);
        }
        else
        {
            // Without auto close the modal stays open, and any closing is left to the callback. A
            // null callback means the click only plays the sound.
            if (this.closeButtonDelegate != null)
            {
                this.closeButtonDelegate();
            }
        }
    }

    /// <summary>
    /// ModalTutorialを初期化する（ModalParam変更）
    /// </summary>
    private void SetupModel(string title, string sub, TutorialImageNum image, string body)
    {
        // Each setter shows its element for a non-null value and hides it for null, so these four
        // arguments alone decide the layout. For example, ShowBattle1_6 passes (null, null,
        // IMAGE1_6, body) and ends with only the body text visible.
        SetupTitleText(title);
        SetupSubText(sub);
        // The image is passed as an enum value and turned into a resource name through
        // tutorialImageResDictonary, not passed as a path.
        SetupBodyImage(image);
        SetupBodyText(body);
    }
    
    /// <summary>
    /// タイトル：テキストの設定
    /// </summary>
    private void SetupTitleText(string text = null)
    {
        // A null title hides the whole group rather than leaving an empty title label.
        if (text != null) 
        {
            titleGroup.SetActive(true);
            // The child is found by name through GameObjectHelper.FindGameObject, so it must stay
            // named "TextTitle" and carry a Text component.
            GameObjectHelper.FindGameObject(titleGroup, "TextTitle").GetComponent<Text>().text = text;
        } 
        else if (titleGroup != null) 
        {
            // Reached only for a null title.
            titleGroup.SetActive(false);
        }
    }
    
    /// <summary>
    /// サブ：テキストの設定
    /// </summary>
    private void SetupSubText(string text = null)
    {
        // Non-null sub text activates subText and overwrites its string.
        if (text != null)
        {
            subText.gameObject.SetActive(true);
            subText.text = text;
        }
        else if (subText != null)
        {
            // With no sub text, the separator is hidden along with the text.
            subSeparator.SetActive(false);
            subText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 本文：テキスト揃え方の調整
    /// </summary>
    private void SetupBodyAlignment(TextAnchor align)
    {
        // Called only by the recap factories, and always with TextAnchor.UpperLeft; the other
        // screens leave mainText's alignment as it was.
        if (this.mainText != null)
        {
            mainText.alignment = align;
        }
    }

    /// <summary>
    /// 本文：テキストの設定
    /// </summary>
    private void SetupBodyText(string text = null)
    {
        // Every factory passes a non-null body, so in practice this branch always runs.
        if (text != null)
        {
            mainText.gameObject.SetActive(true);
            mainText.text = text;
        }
        else if (mainText != null)
        {
            // A null body hides the separator as well as the text.
            mainSeparator.SetActive(false);
            mainText.gameObject.SetActive(false);
        }
    }

    
    /// <summary>
    /// 本文：画像の設定
    /// </summary>
    private void SetupBodyImage(TutorialImageNum image)
    {
        // Reads the resource name for the screen. For example, IMAGE1_2 yields "No1", which is
        // loaded as "Tutorial/Texture/No1", while IMAGE1_1 yields null and the image is hidden.
        string resourcePath = tutorialImageResDictonary[image];
        // A null entry means the screen has no picture.
        if (resourcePath != null)
        {
            // Resources.Load returns null when no asset exists at the path, and the "as" cast
            // yields null for a non-texture asset. The next line reads tex.width, so each non-null
            // entry must name a Texture2D there.
            Texture2D tex = Resources.Load("Tutorial/Texture/" + resourcePath) as Texture2D;
            // The sprite covers the full texture with its pivot at the centre; a 512×256 texture
            // gives Rect(0, 0, 512, 256) and pivot (0.5, 0.5).
            mainImage.sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        else if (mainImage != null)
        {
            // Only the image object is deactivated, so whatever sprite it held stays assigned but
            // invisible.
            mainImage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Okボタンセットアップ
    /// </summary>
    private void SetupOkButton()
    {
        // Hides "ButtonClose" so only "ButtonOk" remains in the group; every ShowBattle factory
        // calls this.
        GameObjectHelper.FindGameObject(closeButtonGroup, "ButtonClose").SetActive(false);
    }

    /// <summary>
    /// 閉じるボタンセットアップ
    /// </summary>
    private void SetupCloseButton()
    {
        // Mirror of SetupOkButton: hides "ButtonOk" so only "ButtonClose" remains.
        GameObjectHelper.FindGameObject(closeButtonGroup, "ButtonOk").SetActive(false);
    }
    
    /// <summary>
    /// ボタン無しセットアップ
    /// </summary>
    private void SetupNoButton()
    {
        // Hides the whole button group, so neither child can trigger OnClickCloseButton.
        closeButtonGroup.SetActive(false);
    }
}
