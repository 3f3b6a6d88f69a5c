/*
 * Drives the character detail screen, which shows either a full character detail view with status,
 * skill and sphere tabs or a character book view with status and skill tabs only. Awake wires the
 * back button, tab toggles, favorite button and sphere equip buttons once. Init runs each time the
 * canvas is shown and must go in order: InitUI picks the visible frame into detailWindow,
 * SetUpToggle collects that frame's tabs, and SetUpChara fills the panels from
 * DataManager.Select_Pawn. The mode comes from shared DataManager state (NaviType, CharaType,
 * IsSelectHelperChara, SelectFriendIndex), and the back button and sphere equip flow change that
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.PuzzleGame;

//-----------------------------------------------------------------------------
/// <summary>
///     キャラ詳細・キャラ図鑑詳細のCanvasコンポーネントクラス
/// </summary>
//-----------------------------------------------------------------------------
public class CharaDetail : CanvasBase
{
    /// <summary>
    ///     ウィンドウタイトルのUIText
    /// </summary>
    [SerializeField]
    private Text titleText = null;

    /// <summary>
    ///     お気に入り済のウィンドウタイトルのUIImage
    /// </summary>
    [SerializeField]
    private Image windowTitle_Short = null;

    /// <summary>
    ///     お気に入りボタンありのウィンドウタイトルのUIImage
    /// </summary>
    [SerializeField]
    private Image windowTitle_Long = null;

    /// <summary>
    ///     お気に入りボタンのUIButton
    /// </summary>
    [SerializeField]
    private Button favoriteButton = null;

    /// <summary>
    ///     友達ウィンドウのGameObject
    /// </summary>
    [SerializeField]
    private GameObject friendInfo = null;

    /// <summary>
    ///     お気に入りアイコンのGameObject
    /// </summary>
    [SerializeField]
    private GameObject favoriteIcon = null;

    /// <summary>
    ///     キャラクターイメージのUIImage
    /// </summary>
    [SerializeField]
    private Image imageCharacter = null;

    /// <summary>
    ///     キャラ詳細のタブ種類
    /// </summary>
    private enum CharaToggleNum
    {
        /// <summary>
        /// The int values 0, 1 and 2 index charaToggleArray and are stored in currentNum, so member
        /// order must match the tab order built by SetUpToggle.
        /// </summary>
        STATUS,
        SKILL,
        SPHERE
    }

    /// <summary>
    ///     キャラ詳細のタブ種類
    /// </summary>
    private enum CharaBookToggleNum
    {
        /// <summary>
        /// Values 0 and 1 share currentNum and charaToggleArray indexing with CharaToggleNum, so
        /// STATUS and SKILL line up with the full view's first two tabs.
        /// </summary>
        STATUS,
        SKILL
    }

    /// <summary>
    ///     タブのGameObject名
    /// </summary>
    private Dictionary<string, CharaToggleNum> charaToggleDictonary = new Dictionary<string, CharaToggleNum>()
    {
        {"ToggleLeft",CharaToggleNum.STATUS },
        {"ToggleCenter",CharaToggleNum.SKILL },
        {"ToggleRight",CharaToggleNum.SPHERE }
    };

    /// <summary>
    ///     図鑑タブのGameObject名
    /// </summary>
    private Dictionary<string, CharaBookToggleNum> charaBookToggleDictonary = new Dictionary<string, CharaBookToggleNum>()
    {
        {"ToggleLeft",CharaBookToggleNum.STATUS },
        {"ToggleRight",CharaBookToggleNum.SKILL }
    };

    /// <summary>
    ///     スフィア装備ボタンのGameObject名
    /// </summary>
    private Dictionary<string, SphereInfo.SlotNum> sphereEquipSlotDictonary = new Dictionary<string, SphereInfo.SlotNum>()
    {
        {"ButtonEquip1",SphereInfo.SlotNum.Slot1 },
        {"ButtonEquip2",SphereInfo.SlotNum.Slot2 }
    };

    /// <summary>
    ///     キャラ詳細のスフィア装備数
    /// </summary>
    private static int MAX_SPHERE = 2;

    /// <summary>
    ///     稀少度の数
    /// </summary>
    private static int MAX_RARITY = 6;

    /// <summary>
    ///     キャラ詳細のタグ数
    /// </summary>
    private static int MAX_TAG = 3;

    /// <summary>
    ///     経験値ゲージのDefault幅
    /// </summary>
    private static float EXPERIENCE_GAUGE_WIDTH = 282;

    /// <summary>
    ///     レベル表記ラベルのDefault幅
    /// </summary>
    private static float NORMALSKILL_LABEL_WIDTH = 202;
    /// <summary>
    /// ResizeSkillLabel uses this width when the character has no normal skill, so the "なし" label
    /// has the whole row.
    /// </summary>
    private static float NON_NORMALSKILL_LABEL_WIDTH = 571;

    /// <summary>
    ///     現在選択中のタブ
    /// </summary>
    private int currentNum;

    /// <summary>
    ///     最初に選択するタブ
    /// </summary>
    //キャラ詳細ボタンは固定。キャラ図鑑は一度選択したら再度情報を持ったまま戻って来るため。
    private static int initToggleNum;

    /// <summary>
    /// Set by InitUI to whichever frame is visible; SetUpToggle, the SetUp* methods and the tab
    /// panel switches all search under it, so InitUI must run before them.
    /// </summary>
    private GameObject detailWindow;
    /// <summary>
    /// Rebuilt by SetUpToggle on every Init, and indexed by the tab enum's int value.
    /// </summary>
    private List<GameObject> charaToggleArray = new List<GameObject>();

    /// <summary>
    ///     現在お気に入り登録しているか
    /// </summary>
    private bool favorite = false; //仮

    /// <summary>
    ///     キャラ属性に対応する文言
    /// </summary>
    private Dictionary<Attribute, string> elementImageNameDictionary = new Dictionary<Attribute, string>()
    {
        {Attribute.FIRE,"name_fire" },
        {Attribute.WATER,"name_water" },
        {Attribute.WIND,"name_wind" },
        {Attribute.LIGHT,"name_light" },
        {Attribute.DARK,"name_dark" }
    };

    /// <summary>
    ///     キャラ種族に対応する文言
    /// </summary>
    private Dictionary<Races, string> raceImageNameDictionary = new Dictionary<Races, string>()
    {
        {Races.SPIRIT,"type_spirit" },
        {Races.GOD,"type_divine" },
        {Races.DEVIL,"type_magical" },
        {Races.DRAGON,"type_dragon" }
    };

    /// <summary>
    ///     スフィア効果の番号に対応する文言
    /// </summary>
    private Dictionary<int, string> effectResDictonary = new Dictionary<int, string>()
    {
        {1,"sphere_statusup" },
        {2,"sphere_debuffresist" },
        {3,"sphere_debuff" },
        {4,"sphere_recovery" },
        {5,"sphere_piececount" },
        {6,"sphere_damageup" },
        {7,"sphere_reduction" }
    };
    //-------------------------------------------------------------------------
    // MonoBehaviourメソッド
    //-------------------------------------------------------------------------

    /// <summary>
    ///     Awake
    /// </summary>
    protected override void Awake()
    {
        // The base Awake runs first, since backButton and navigationScript are used just below.
        base.Awake();

        if (backButton != null)
        {
            // Clearing existing listeners leaves this close handler as the only one on the back
            // button.
            backButton.onClick.RemoveAllListeners();
            backButton.onClick.AddListener(() =>
            {
                SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
                // Resetting the helper flag and setting the friend index to -1 makes IsFriendChara
                // return false on the next open, so friend data does not carry over.
                DataManager.IsSelectHelperChara = false;
                DataManager.SelectFriendIndex = -1;
                DataManager.PopSelectPawn();
                if (navigationScript != null)
                {
                    navigationScript.PopCanvas();
                }
            });
        }

        // Awake runs once per component, so each toggle listener is added once; adding them in
        // Init would stack a duplicate on every show.
        InitTab();

        // ThrottleFirst passes the first click and drops the rest for BUTTON_DISABLE_TIME
        // milliseconds, so a quick double tap sends one favorite request.
        favoriteButton.OnClickAsObservable().ThrottleFirst(System.TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(_ =>
        {
            onTappedFavoriteButton();
        });

        // Equip buttons are found under the root object here, because detailWindow is not chosen
        // until Init.
        InitEquipButtonAction();
    }

    /// <summary>
    ///     OnDestroy
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        // Releases the texture of the sprite that SetUpCharaVisiual got from DLImage.GetSprite.
        DLImage.ReleaseImage(imageCharacter.sprite.texture);
    }

    //-------------------------------------------------------------------------
    // ボタンイベント
    //-------------------------------------------------------------------------

    /// <summary>
    ///     タブの初期設定
    /// </summary>
    private void InitTab()
    {
        // Listeners go on both frames' toggles, whichever frame is shown later. The book frame's
        // toggles route to onTappedCharaBookToggle.
        foreach (CharaBookToggleNum num in System.Enum.GetValues(typeof(CharaBookToggleNum)))
        {
            GameObject tabWindow = GameObjectHelper.FindDeep(this.gameObject, "ImageDetailWindow2", true);
            // Reverse lookup from enum value to GameObject name. First throws if a value has no
            // entry in the dictionary.
            var tabName = charaBookToggleDictonary.First(c => (c.Value == num)).Key;
            var tab = GameObjectHelper.FindDeep(tabWindow, tabName, true);
            Toggle toggle = tab.GetComponent<Toggle>();
            // The handler passes toggle.name, which must equal a dictionary key, or the lookup in
            // the handler throws KeyNotFoundException.
            toggle.onValueChanged.AddListener((c) => onTappedCharaBookToggle(toggle.name, c));
        }

        // The full detail frame's three toggles route to onTappedCharaToggle.
        foreach (CharaToggleNum num in System.Enum.GetValues(typeof(CharaToggleNum)))
        {
            GameObject tabWindow = GameObjectHelper.FindDeep(this.gameObject, "ImageDetailWindow", true);
            var tabName = charaToggleDictonary.First(c => (c.Value == num)).Key;
            var tab = GameObjectHelper.FindDeep(tabWindow, tabName, true);
            Toggle toggle = tab.GetComponent<Toggle>();
            toggle.onValueChanged.AddListener((c) => onTappedCharaToggle(toggle.name, c));
        }
    }

    /// <summary>
    ///     CanvasBaseの初期設定
    /// </summary>
    public override void Init()
    {
        base.Init();
        // InitUI must come first: it sets detailWindow, which SetUpToggle and SetUpChara search
        // under.
        InitUI();
        SetUpToggle();
        // The icon is hidden first. SetUpChara turns it on again through ChangeFavoriteButtonText
        // only when the favorite button is active and the character is a favorite.
        favoriteIcon.SetActive(false);
        SetUpChara();

        // For a friend's helper character, the name and ID labels are overwritten with the
        // friend's user data.
        if (IsFriendChara())
        {
            // IsFriendChara has already checked that SelectFriendIndex is at least 0 and below
            // FriendCount.
            var target = DataManager.FriendFindByUserResponse.FriendList[DataManager.SelectFriendIndex];
            GameObjectHelper.FindDeep(this.gameObject, "TextName", true).GetComponent<Text>().text = target.user_data.name;
            GameObjectHelper.FindDeep(this.gameObject, "TextID", true).GetComponent<Text>().text = TextUtil.TextYellow(target.user_data.code);
        }

        // Starts from the stored initial tab. The sphere check below can override it.
        int iniTabNum = InitToggleNum();
        // Coming back from sphere equipping opens the SPHERE tab (2). EndToEquipSphere clears the
        // editing flag so later opens don't force it again. The NeedSphereTab check keeps index 2
        // away from a two-entry book tab list.
        if (NeedSphereTab() && DataManager.Select_Sphere != null && DataManager.Select_Sphere.IsEdittingEquipSphere)
        {
            iniTabNum = (int)CharaToggleNum.SPHERE;
            DataManager.Select_Sphere.EndToEquipSphere();
        }

        //表示するタブの変更
        var tabToggle = charaToggleArray[iniTabNum].GetComponent<Toggle>();
        // A Unity Toggle only raises onValueChanged when the value changes. The tap handler also
        // skips a tab equal to currentNum, so this line alone may not refresh the panels.
        tabToggle.isOn = true;

        // Covers the case the handler skips. For example, with currentNum 0 and initial tab 0, the
        // STATUS toggle event does nothing, so the panels are set here directly.
        if (currentNum == InitToggleNum())
        {
            if (NeedSphereTab())
            {
                SetUpCharaActiveInfo((CharaToggleNum)currentNum);
            }
            else
            {
                SetUpCharaBookActiveInfo((CharaBookToggleNum)currentNum);
            }
        }
    }

    /// <summary>
    ///     Start
    /// </summary>
    protected override void Start()
    {
        // Only forwards to the base class.
        base.Start();
    }

    /// <summary>
    ///     Update
    /// </summary>
    protected override void Update()
    {
        // Only forwards to the base class.
        base.Update();
    }

    //-------------------------------------------------------------------------
    // ロジック
    //-------------------------------------------------------------------------

    /// <summary>
    ///     キャラ詳細のタブの設定
    /// </summary>
    private void SetUpToggle()
    {
        // Clearing keeps indices equal to enum values on repeated Init calls instead of appending
        // after the old entries.
        charaToggleArray.Clear();

        // NeedSphereTab is false only in CHARA navigation with the BOOK type. That case gets two
        // tabs, and every other case gets three.
        if (!NeedSphereTab())
        {
            foreach (CharaBookToggleNum num in System.Enum.GetValues(typeof(CharaBookToggleNum)))
            {
                GameObject tabWindow = detailWindow;
                var tabName = charaBookToggleDictonary.First(c => (c.Value == num)).Key;
                // Tabs are looked up under detailWindow, the frame InitUI made visible, not the
                // hidden one.
                var tab = GameObjectHelper.FindDeep(tabWindow, tabName, false);
                charaToggleArray.Add(tab);

                Toggle toggle = tab.GetComponent<Toggle>();
                // Only the tab equal to initToggleNum starts on. This may raise onValueChanged and
                // run the tap handler.
                toggle.isOn = InitToggle((int)num);
            }
        }
        else
        {
            foreach (CharaToggleNum num in System.Enum.GetValues(typeof(CharaToggleNum)))
            {
                // Same as the book branch, but with three tabs including SPHERE.
                GameObject tabWindow = detailWindow;
                var tabName = charaToggleDictonary.First(c => (c.Value == num)).Key;
                var tab = GameObjectHelper.FindDeep(tabWindow, tabName, false);
                charaToggleArray.Add(tab);

                Toggle toggle = tab.GetComponent<Toggle>();
                toggle.isOn = InitToggle((int)num);
            }
        }
    }

    /// <summary>
    ///     UIの初期設定
    /// </summary>
    private void InitUI()
    {
        // These defaults apply to a non-friend helper character: the "キャラ詳細" title, no favorite
        // button, the long title image and no friend info.
        string titleString = string.Empty;
        bool favoriteButtonOn = false;
        bool windowTitle_Short_On = false;
        bool friendinfoOn = false;

        // By default the three-tab frame is shown and the book frame is hidden. Only the book case
        // swaps them.
        string visibleframeName = "ImageDetailWindow";
        string invisibleframeName = "ImageDetailWindow2";
        if (!DataManager.IsSelectHelperChara)
        {
            // Not a helper, CHARA navigation with BOOK type: the book title and the two-tab frame,
            // with no favorite button.
            if (DataManager.NaviType == Constants.GlobalNaviNum.CHARA && DataManager.CharaType == Constants.CharaNum.BOOK)
            {
                titleString = "キャラ図鑑";
                visibleframeName = "ImageDetailWindow2";
                invisibleframeName = "ImageDetailWindow";
            }
            else
            {
                // Other non-helper views get the favorite button together with the short title
                // image.
                titleString = "キャラ詳細";
                favoriteButtonOn = true;
                windowTitle_Short_On = true;
            }
        }
        else
        {
            // A helper character shows the friend title and friend info only when IsFriendChara
            // holds.
            titleString = IsFriendChara() ? "フレンド詳細" : "キャラ詳細";
            friendinfoOn = IsFriendChara();
        }

        titleText.text = titleString;
        favoriteButton.gameObject.SetActive(favoriteButtonOn);
        windowTitle_Short.gameObject.SetActive(windowTitle_Short_On);
        // The long title is the inverse of the short one, so exactly one of the two title images
        // is active.
        windowTitle_Long.gameObject.SetActive(!windowTitle_Short_On);
        friendInfo.SetActive(friendinfoOn);

        // Stores the visible frame for the later lookups and hides the other frame.
        detailWindow = GameObjectHelper.FindDeep(this.gameObject, visibleframeName, true);
        detailWindow.SetActive(true);
        GameObjectHelper.FindDeep(this.gameObject, invisibleframeName, true).SetActive(false);
    }

    /// <summary>
    ///     初期タブ判定
    /// </summary>
    private int InitToggleNum()
    {
        // Reads the static initToggleNum, which all instances share.
        return initToggleNum;
    }

    /// <summary>
    ///     初期タブ判定
    /// </summary>
    private bool InitToggle(int toggleNum)
    {
        // True only for the tab index that should start selected.
        return toggleNum == InitToggleNum();
    }

    /// <summary>
    ///     キャラ詳細タブがタップされた時の処理
    /// </summary>
    private void onTappedCharaToggle(string name, bool isOn)
    {
        // The off event from the tab losing selection is ignored. So is re-tapping the tab already
        // shown, so neither plays a sound or rebuilds panels.
        if (isOn && !charaToggleDictonary[name].Equals((CharaToggleNum)currentNum))
        {
            SoundManager.PlaySE(SeNum.UI_TAP);
            // Panels switch before currentNum is updated, so the check above compares against the
            // tab shown before this tap.
            SetUpCharaActiveInfo(charaToggleDictonary[name]);
            currentNum = (int)charaToggleDictonary[name];
        }
    }

    /// <summary>
    ///     対象のキャラ詳細情報を表示
    /// </summary>
    private void SetUpCharaActiveInfo(CharaToggleNum num)
    {
        bool statusOn = false;
        bool skillOn = false;
        bool sphereOn = false;

        // Exactly one of the three flags becomes true, so exactly one panel stays active.
        switch (num)
        {
            case CharaToggleNum.STATUS:
                statusOn = true;
                break;
            case CharaToggleNum.SKILL:
                skillOn = true;
                break;
            case CharaToggleNum.SPHERE:
                sphereOn = true;
                break;
        }

        // The three panel names must exist under detailWindow.
        GameObjectHelper.FindDeep(detailWindow, "StatusInfo", true).SetActive(statusOn);
        GameObjectHelper.FindDeep(detailWindow, "SkillsInfo", true).SetActive(skillOn);
        GameObjectHelper.FindDeep(detailWindow, "SphereInfo", true).SetActive(sphereOn);
    }

    /// <summary>
    ///     キャラ図鑑タブがタップされた時の処理
    /// </summary>
    private void onTappedCharaBookToggle(string name, bool isOn)
    {
        // Same filtering as onTappedCharaToggle, using the book mapping, where ToggleRight means
        // SKILL instead of SPHERE.
        if (isOn && !charaBookToggleDictonary[name].Equals((CharaBookToggleNum)currentNum))
        {
            SoundManager.PlaySE(SeNum.UI_TAP);
            SetUpCharaBookActiveInfo(charaBookToggleDictonary[name]);
            currentNum = (int)charaBookToggleDictonary[name];
        }
    }

    /// <summary>
    ///     対象のキャラ図鑑情報を表示
    /// </summary>
    private void SetUpCharaBookActiveInfo(CharaBookToggleNum num)
    {
        bool statusOn = false;
        bool skillOn = false;

        // Only two panels exist in this mode, so one of StatusInfo and SkillsInfo is active and no
        // SphereInfo is touched.
        switch (num)
        {
            case CharaBookToggleNum.STATUS:
                statusOn = true;
                break;
            case CharaBookToggleNum.SKILL:
                skillOn = true;
                break;
        }

        GameObjectHelper.FindDeep(detailWindow, "StatusInfo", true).SetActive(statusOn);
        GameObjectHelper.FindDeep(detailWindow, "SkillsInfo", true).SetActive(skillOn);
    }

    /// <summary>
    ///     スフィア装備ボタンがタップされた時の処理
    /// </summary>
    private void onTappedEquipSphereButton(string name)
    {
        // Without real character data (the DebugData fallback), tapping equip does nothing.
        if (DataManager.Select_Pawn.ExistCharaData)
        {
            // The button name picks the slot, for example ButtonEquip2 gives SlotNum.Slot2, bound
            // to the selected pawn.
            DataManager.Select_Sphere = new SphereInfo(sphereEquipSlotDictonary[name], DataManager.Select_Pawn);
        }
        else
        {
            return;
        }
        // With no navigationScript, Select_Sphere is set but editing is never started. Init's
        // sphere-tab check needs IsEdittingEquipSphere, so it stays inactive.
        if (navigationScript != null)
        {
            // This pairs with EndToEquipSphere in Init: on return, the flag makes Init open the
            // SPHERE tab.
            DataManager.Select_Sphere.StartToEquipSphere();
            //スフィア一覧画面へ
            navigationScript.OnTappedButtonEquipSphere();
        }
    }

    /// <summary>
    ///     お気に入りボタンが押された時の処理
    /// </summary>
    private void onTappedFavoriteButton()
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        // The favorite request is keyed by the user pawn's id. Value reads the id, which is
        // nullable.
        int id = DataManager.Select_Pawn.UserPawn.id.Value;
        new UserPawnToggleFavoriteProcedures(this)
            .Add(id)
            .Start((messageList, IsError) =>
            {
                // On error, neither the local flag nor the button text changes.
                if (IsError)
                {
                    return;
                }
                // The flag is flipped before ChangeFavoriteButtonText, which assigns the same
                // value to favorite again.
                favorite = !favorite;
                ChangeFavoriteButtonText(favorite); //仮
                // The pawn takes is_favorite from the server response rather than the local flag.
                DataManager.Select_Pawn.ChangeFavotite(DataManager.UserPawnToggleFavoriteResponse.result.is_favorite); //仮
            });
    }

    /// <summary>
    ///     キャラ情報はスフィアが使われているか（図鑑開放から飛んできていないか）
    /// </summary>
    private bool NeedSphereTab()
    {
        // Unlike InitUI's book branch, this ignores IsSelectHelperChara, so a helper in BOOK mode
        // gets two tabs here.
        return !(DataManager.NaviType == Constants.GlobalNaviNum.CHARA && DataManager.CharaType == Constants.CharaNum.BOOK);
    }

    /// <summary>
    ///     フレンドキャラ情報か
    /// </summary>
    private bool IsFriendChara()
    {
        var response = DataManager.FriendFindByUserResponse;
        // For example, FriendCount 3 with index 2 gives true. The index -1 set by the back button
        // gives false, and so does a null response.
        return DataManager.IsSelectHelperChara && response != null && response.FriendCount > DataManager.SelectFriendIndex && DataManager.SelectFriendIndex >= 0;
    }
    //-------------------------------------------------------------------------
    // キャラ詳細情報の表示
    //-------------------------------------------------------------------------

    /// <summary>
    ///     キャラ情報の表示
    /// </summary>
    private void SetUpChara()
    {
        // Uses the selected pawn when it has data, and otherwise the DebugData sample.
        CharaInfo info = new CharaInfo();
        if (DataManager.Select_Pawn.ExistCharaData)
        {
            info = DataManager.Select_Pawn;
        }
        else
        {
            info = DebugData();
        }

        // Each part fills its own widgets. SetUpCharaSphere returns early in book mode.
        SetUpCharaVisiual(info);
        SetUpCharaStatus(info);
        SetUpCharaSkill(info);
        SetUpCharaSphere(info);

        // The button is active in the hierarchy only when InitUI switched it on, which is the
        // non-helper, non-book case.
        if (favoriteButton.gameObject.activeInHierarchy)
        {
            ChangeFavoriteButtonText(info.IsFavoriteChara);    //仮
        }
    }

    /// <summary>
    ///     「お気に入り」のText変更
    /// </summary>
    private void ChangeFavoriteButtonText(bool favorite_on)
    {
        // Keeps the button label, the favorite icon and the favorite field in step.
        var text = GameObjectHelper.FindDeep(favoriteButton.gameObject, "Text", true).GetComponent<Text>();

        if (favorite_on)
        {
            text.text = "解除　";
        }
        else
        {
            text.text = "お気に入り";
        }

        favoriteIcon.SetActive(favorite_on);
        // This is also where a favorite state loaded in SetUpChara reaches the field.
        favorite = favorite_on; //仮
    }

    /// <summary>
    ///     キャラ情報の見た目情報
    /// </summary>
    private void SetUpCharaVisiual(CharaInfo info)
    {
        int rarity = info.Rarity;
        // Stars fill from the left: rarity 3 turns Star1 to Star3 on and Star4 to Star6 off. A
        // rarity of 6 or more turns all six on.
        for (int i = 0; i < MAX_RARITY; i++)
        {
            Toggle toggle_rarity = GameObjectHelper.FindDeep(this.gameObject, string.Format("Star{0}", i+1), true).GetComponent<Toggle>();
            toggle_rarity.isOn = (i < rarity);
        }

        string mainImageUrl = info.MainImageUrl;

        // The downloaded sprite's texture is released in OnDestroy.
        imageCharacter.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(mainImageUrl), Constants.MAIN_IMAGE_SIZE_WIDTH, Constants.MAIN_IMAGE_SIZE_HEIGHT);

        int tagCount = info.CountOfTag;
        for (int i = 0; i < MAX_TAG; i++)
        {
            GameObject objTag = GameObjectHelper.FindDeep(this.gameObject, string.Format("CharacterTag{0}", i + 1), true);
            // Tags are right-aligned and the last three are kept. With tagCount 2: slot 0 gives -1
            // and is hidden, slot 1 shows tag 0 and slot 2 shows tag 1. With tagCount 5, the slots
            // show tags 2, 3 and 4.
            if ( (i + tagCount - MAX_TAG) >= 0)
            {
                objTag.SetActive(true);
                GameObjectHelper.FindGameObject(objTag, "TextTag").GetComponent<Text>().text = TextUtil.TextBlack(info.NameOfTag(i + tagCount - MAX_TAG));
            }
            else
            {
                objTag.SetActive(false);
            }
        }

        //属性表記
        Attribute element = EnumUtil.ValueOfAttribute(info.Element);
        Image imgElement = GameObjectHelper.FindDeep(this.gameObject, "ImageCharacterElement", true).GetComponent<Image>();
        // The dictionary indexer throws KeyNotFoundException for an Attribute without an entry, so
        // only the five listed elements get an icon.
        imgElement.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + elementImageNameDictionary[element]);

        //名前表記
        GameObjectHelper.FindDeep(this.gameObject, "TextCharacterName", false).GetComponent<Text>().text = info.CharaName;

        //種族表記
        Races race = EnumUtil.ValueOfRaces(info.Race);
        Image imgRace = GameObjectHelper.FindDeep(this.gameObject, "ImageCharacterRace", true).GetComponent<Image>();
        // As with the element, only the four listed races have a sprite name, and others throw.
        imgRace.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + raceImageNameDictionary[race]);
    }

    /// <summary>
    ///     キャラステータスの上表示
    /// </summary>
    private void SetUpCharaStatus(CharaInfo info)
    {
        //Lv表記
        string strLv = string.Format("Lv：<size=30>{0}</size>/{1}", TextUtil.TextPink(info.CurrentLevel), info.MaxLevel);
        // The current level appears at font size 30 in pink, followed by "/max".
        GameObjectHelper.FindDeep(detailWindow, "TextCharaLevel", true).GetComponent<Text>().text = strLv;
        //経験値ゲージ幅
        RectTransform gaugeSize = GameObjectHelper.FindDeep(detailWindow, "ImageGaugeMask", true).GetComponent<Image>().GetComponent(typeof(RectTransform)) as RectTransform;
        float expPercent = info.CurrentExperienceValue;
        // The gauge width scales linearly with the value: 1 gives the full 282 and 0.5 gives 141,
        // while the height is kept.
        gaugeSize.sizeDelta = new Vector2(EXPERIENCE_GAUGE_WIDTH * expPercent, gaugeSize.sizeDelta.y);

        //次レベルまでの経験値数値表記
        GameObjectHelper.FindDeep(detailWindow, "TextValue", true).GetComponent<Text>().text = "@" + info.RemainExperienceToNextLevel.ToString();
        //ステータス値表記
        GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterParameter1", true), "TextCharacterParameter", true).GetComponent<Text>().text = info.Vitality.ToString();
        // Parameter slots 1 to 4 hold vitality, attack, recovery and cost in that order.
        GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterParameter2", true), "TextCharacterParameter", true).GetComponent<Text>().text = info.Attack.ToString();
        GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterParameter3", true), "TextCharacterParameter", true).GetComponent<Text>().text = info.Recovery.ToString();
        // After the fourth slot, LimitRate is shown in tenths with integer division and remainder.
        // For example, 1000 gives "100.0" and 57 gives "5.7", each followed by a smaller "%".
        GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterParameter4", true), "TextCharacterParameter", true).GetComponent<Text>().text = info.Cost.ToString();
        //限界突破回数表記
        GameObjectHelper.FindDeep(detailWindow, "TextLimitValue", true).GetComponent<Text>().text = (info.LimitRate/10).ToString() + "."+ info.LimitRate%10 +"<size=22>%</size>";
        //限界突破報酬表記
        GameObjectHelper.FindDeep(detailWindow, "TextReward", true).GetComponent<Text>().text = TextUtil.TextBlue(info.BonusOfLimit100);
    }

    /// <summary>
    ///     キャラスキルの上表示
    /// </summary>
    private void SetUpCharaSkill(CharaInfo info)
    {
        //スキルのサイズ変更
        ResizeSkillLabel(info.HasNormalSkill);

        // The label was already resized above: narrow when a normal skill exists, wide for the
        // lone "なし".
        if (info.HasNormalSkill)
        {
            //レベル
            string strLv = string.Format("スキルLv：{0}/{1}", TextUtil.TextPink(info.NormalSkillLevel), info.NormalSkillMaxLevel);
            GameObjectHelper.FindDeep(detailWindow, "TextSkillLevel", true).GetComponent<Text>().text = strLv;
            //履修にかかるピース数
            string strCost = string.Format("必要ピース：{0}", TextUtil.TextYellow(info.NormalSkillCost));
            GameObjectHelper.FindDeep(detailWindow, "TextSkillCost", true).GetComponent<Text>().text = strCost;
            //スキル名
            GameObjectHelper.FindDeep(detailWindow, "TextSkillName", true).GetComponent<Text>().text = info.NormalSkillName;
            //スキル内容
            GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterNormalSkill", true), "TextSkill", true).GetComponent<Text>().text = info.NormalSkillDescription;
        }
        else
        {
            // With no normal skill, every skill field is cleared, so no text from a previous
            // character stays.
            GameObjectHelper.FindDeep(detailWindow, "TextSkillLevel", true).GetComponent<Text>().text = "なし";
            GameObjectHelper.FindDeep(detailWindow, "TextSkillCost", true).GetComponent<Text>().text = string.Empty;
            GameObjectHelper.FindDeep(detailWindow, "TextSkillName", true).GetComponent<Text>().text = string.Empty;
            GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterNormalSkill", true), "TextSkill", true).GetComponent<Text>().text = string.Empty;
        }

        // The leader skill text is cleared when there is none, for the same reason.
        if (info.HasLeaderSkill)
        {
            GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterLeaderSkill", true), "TextSkill", true).GetComponent<Text>().text = info.LeaderSkillDescription;
        }
        else
        {
            GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(detailWindow, "CharacterLeaderSkill", true), "TextSkill", true).GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    ///     キャラスフィアの上表示
    /// </summary>
    private void SetUpCharaSphere(CharaInfo info)
    {
        // Book mode has no sphere panel, so nothing is filled.
        if (!NeedSphereTab())
        {
            return;
        }

        // Slot i maps to the EquipedSphere{i+1} object and to the (SphereInfo.SlotNum)i cast.
        for (int i = 0; i < MAX_SPHERE; i++)
        {
            GameObject equipSphere = GameObjectHelper.FindDeep(detailWindow, string.Format("EquipedSphere{0}", i + 1), true);
            if (info.IsEquipSphere((SphereInfo.SlotNum)i))
            {
                //データあり
                UserBox_UserSphere_TableJson userSphere = info.Sphere((SphereInfo.SlotNum)i);

                GameObjectHelper.FindDeep(equipSphere, "ImageSphere", true).SetActive(true);
                Image sphereImage = GameObjectHelper.FindDeep(equipSphere, "ImageSphere", true).GetComponent<Image>();
                // The sphere's group_id picks the icon. Values outside 1 to 7 throw
                // KeyNotFoundException.
                sphereImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + effectResDictonary[userSphere.sphere.group_id.Value]);

                GameObjectHelper.FindDeep(equipSphere, "TextSphere", true).GetComponent<Text>().text = userSphere.sphere.data.detail;
            }
            else
            {
                //データなし
                GameObjectHelper.FindDeep(equipSphere, "ImageSphere", true).SetActive(false);
                // An empty slot hides the image and shows "装備なし".
                GameObjectHelper.FindDeep(equipSphere, "TextSphere", false).GetComponent<Text>().text = "装備なし";
            }

            // The equip button is hidden for helper characters and shown otherwise. Its click
            // handler was wired in Awake.
            if (DataManager.IsSelectHelperChara)
            {
                GameObjectHelper.FindDeep(equipSphere, string.Format("ButtonEquip{0}", i + 1), true).SetActive(false);
            }
            else
            {
                GameObjectHelper.FindDeep(equipSphere, string.Format("ButtonEquip{0}", i + 1), true).SetActive(true);
            }
        }
    }

    /// <summary>
    ///     スフィア装備ボタンの初期化
    /// </summary>
    private void InitEquipButtonAction()
    {
        for (int i = 0; i < MAX_SPHERE; i++)
        {

            // The search starts from the root object, because this runs in Awake before InitUI
            // sets detailWindow.
            Button buttonEquip = GameObjectHelper.FindDeep(GameObjectHelper.FindDeep(this.gameObject, string.Format("EquipedSphere{0}", i + 1), true), string.Format("ButtonEquip{0}", i + 1), true).GetComponent<Button>();
            buttonEquip.OnClickAsObservable().ThrottleFirst(System.TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(_ =>
            {
                // The button name (ButtonEquip1 or ButtonEquip2) is the key into
                // sphereEquipSlotDictonary.
                onTappedEquipSphereButton(buttonEquip.name);
            });
        }
    }

    //-------------------------------------------------------------------------
    // ユーティリティ
    //-------------------------------------------------------------------------

    /// <summary>
    ///     スキルレベル表示のトリミング
    /// </summary>
    private void ResizeSkillLabel(bool hasSkill)
    {
        RectTransform skillLabelSize = (GameObjectHelper.FindDeep(detailWindow, "TextSkillLevel", true).GetComponent<Text>().GetComponent(typeof(RectTransform)) as RectTransform);
        // A skill gives the narrow 202 width, and no skill gives 571, keeping the current height.
        skillLabelSize.sizeDelta = new Vector2(hasSkill ? NORMALSKILL_LABEL_WIDTH : NON_NORMALSKILL_LABEL_WIDTH, skillLabelSize.sizeDelta.y);
    }

    //-------------------------------------------------------------------------
    // デバッグ
    //-------------------------------------------------------------------------

    /// <summary>
    ///     開発用キャラ情報
    /// </summary>
    private CharaInfo DebugData()
    {
        //デバッグ用json
        UserBox_UserPawn_TableJson addedpawn = new UserBox_UserPawn_TableJson()
        {
            level_normal = 50,
            experience = 55555,
            remain_exp_to_next_level = 55555,
            exp_to_now_level = 50000,
            exp_to_next_level = 61110,
            limit_rate = 1000,
            level_skill = 3,
            sphere1_id = 1,
            sphere2_id = 0,
            is_favorite = false,
            pawn = new Game_Pawn_TableJson
            {
                data = new Pawn_DataJson
                {
                    name = "キャラクター名称最大十三字",
                    rarity = 3,
                    element = "red",
                    race = "magical_beast",
                    cost = 50,
                    level = new Pawn_Level_DataJson
                    {
                        max = 100
                    },
                    status = new Pawn_Status_DataJson
                    {
                        level = 50,
                        vitality = 1234,
                        attack = 3456,
                        recovery = 2345
                    },
                    skill_level = new Pawn_Skill_level_DataJson
                    {
                        max = 5
                    }
                },
                image = new Game_Pawn_Image_TableJson
                {
                    main = new Game_Pawn_Image_Main_TableJson
                    {
                        url = string.Empty
                    }
                },
                tag = new List<Game_PawnTag_TableJson> {
                    new Game_PawnTag_TableJson
                    {
                        // Two tags are given, so with MAX_TAG 3 the first tag slot stays hidden
                        // and the tags fill slots 2 and 3.
                        name = "魔法使い"
                    },
                    new Game_PawnTag_TableJson
                    {
                        name = "アンデッド"
                    }
                },
                skill = new Game_Pawn_Skill_TableJson
                {
                    normal = new Game_Pawn_Skill_Normal_TableJson
                    {
                        skill = new Game_Skill_TableJson
                        {
                            data = new Skill_DataJson
                            {
                                piece_count = 50
                            },
                            description = "デバッグスキルのため効果なし"
                        }
                    },
                    leader = new Game_Pawn_Skill_Leader_TableJson
                    {
                        skill = new Game_Skill_TableJson
                        {
                            description = "こちらも効果なし"
                        }
                    },
                },
                group = new Game_PawnGroup_TableJson
                {
                    limit_bonus = new Game_Sphere_TableJson
                    {
                        data = new Sphere_DataJson
                        {
                            name = "HP+10%&攻撃+15%"
                        }
                    }
                }
            },
            user_sphere1 = new UserBox_UserSphere_TableJson //デバッグのためここに
            {
                sphere = new Game_Sphere_TableJson
                {
                    data = new Sphere_DataJson
                    {
                        detail = "仮装備スフィア"
                    },
                    group_id = 1
                }
            }
        };

        // SetUpChara uses the result only when Select_Pawn has no character data.
        return new CharaInfo(addedpawn);
    }
}
