/*
 * Fills one character slot in a list with an icon, rarity badge, party mark, favorite and new
 * marks, a selection overlay and a number label. SetBookInfo serves the book view and SetInfo
 * serves the party and list views. Each first resets which marks are enabled, gives placeholder
 * (dummy) entries a fixed sprite and returns early, and otherwise loads the icon through DLImage
 * and picks the label text. Both work out an enable flag and finish by applying it to a Button on
 * the icon's GameObject, if one is there. Select and Deselect toggle the numbered overlay
 * separately from that flow.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CharaIcon : MonoBehaviour
{
    /// <summary>
    /// NONE is -1 and means the party mark is hidden; MAIN and SUB are the keys of
    /// partyResDictonary.
    /// </summary>
    public enum PartyNum
    {
        NONE = -1,
        MAIN,
        SUB,
    }

    [SerializeField]
    Image rarityImage;
    [SerializeField]
    Image partyImage;
    [SerializeField]
    Image iconImage;
    [SerializeField]
    Image favoriteImage;
    [SerializeField]
    Image selectImage;
    [SerializeField]
    Image newImage;
    [SerializeField]
    Text numberText;

    /// <summary>
    /// Bounds passed with cInfo.Rarity to ComUtil.Clamp when building the sprite name rarity_rankN.
    /// </summary>
    public static readonly int RARITY_MIN = 1;
    public static readonly int RARITY_MAX = 6;
    /// <summary>
    /// Read only when info.party is not NONE, because NONE has no entry here.
    /// </summary>
    public Dictionary<PartyNum, string> partyResDictonary = new Dictionary<PartyNum, string>
    {
        {PartyNum.MAIN, "mark_mainparty"},
        {PartyNum.SUB, "mark_subparty"},
    };

    /// <summary>
    /// Used for the race sort in SetInfo: Constants.RaceDictonary turns cInfo.Race into a RacesNum,
    /// and this table gives the short label text.
    /// </summary>
    public Dictionary<Constants.RacesNum, string> raceResDictonary = new Dictionary<Constants.RacesNum, string>
    {
        { Constants.RacesNum.SPIRIT, "s" },
        { Constants.RacesNum.DEVIL, "m" },
        { Constants.RacesNum.GOD, "g" },
        { Constants.RacesNum.DRAGON, "d" },
    };
    
    /// <summary>
    /// Static, so every icon shares one attribute-to-sprite-name table.
    /// </summary>
    public static Dictionary<Constants.AttributeNum, string> AttributeResDictonary = new Dictionary<Constants.AttributeNum, string>
    {
        { Constants.AttributeNum.FIRE, "character_fire"},
        { Constants.AttributeNum.WATER, "character_water" },
        { Constants.AttributeNum.WIND, "character_leaf" },
        { Constants.AttributeNum.LIGHT, "character_light" },
        { Constants.AttributeNum.DARK, "character_dark" },
    };

    public Image IconImage
    {
        get { return iconImage; }
    }
    public Text NumberText
    {
        get { return numberText; }
    }


    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Hides the rarity, party, new and favorite marks and shows the label. For real characters the
    /// label comes from the first true flag among useLevel, useCount and useBookNo, and is hidden
    /// if none is set. The rarity badge's GameObject is activated only when useRarity is set.
    /// </summary>
    public void SetBookInfo(CharaInfo cInfo, CharaBookIconInfo info)
    {
        bool enable = true;

        rarityImage.enabled = false;
        partyImage.enabled = false;
        newImage.enabled = false;
        numberText.enabled = true;
        favoriteImage.enabled = false;

        // Every placeholder kind leaves enable false, so an existing Button on the icon is made
        // non-interactable before the early return.
        if (cInfo.IsDummyPawn) {
            enable = false;
            if (cInfo.DummyPawnID == Constants.DummyPawnNum.BOOK) {
                iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_notappear");
                numberText.text = string.Format("n{0}", cInfo.Pawn.no);
            }
            else if (cInfo.DummyPawnID == Constants.DummyPawnNum.NOTHING) {
                iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_nothing");
                numberText.enabled = false;
            }
            else if (cInfo.DummyPawnID == Constants.DummyPawnNum.NOHAD) {
                iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_notappear");
                numberText.text = ":1";
            }
            else if (cInfo.DummyPawnID == Constants.DummyPawnNum.EVOLUTION) {
                iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_notappear");
                // The possession font is swapped in before the count text is set. A materialCount
                // of 3 gives "3@", which is white when the character can evolve and red otherwise.
                ChangePossessionFont();
                string text = string.Format("{0}@", info.materialCount);
                if(info.isEvolve) numberText.text = TextUtil.TextWhite(text);
                else              numberText.text = TextUtil.TextRed(text);
            }
            SetButtonInteractable(enable);
            return;
        }

        iconImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(cInfo.IconImageUrl), Constants.ICON_IMAGE_SIZE_WIDTH, Constants.ICON_IMAGE_SIZE_HEIGHT);

        if (info.useRarity) {
            rarityImage.enabled = true;
            rarityImage.gameObject.SetActive(true);
            rarityImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + string.Format("rarity_rank{0}", ComUtil.Clamp(cInfo.Rarity, RARITY_MIN, RARITY_MAX)));
        }

        if (info.useLevel) {
            // Compares cInfo.MaxLevel with the level carried in info, not the character's own
            // level. Level 42 below the max shows ":42", and the max level shows ":@".
            if(cInfo.MaxLevel == info.level) numberText.text = ":@";
            else                             numberText.text = string.Format(":{0}", info.level);
        }
        else if (info.useCount) {
            ChangePossessionFont();
            string text = string.Format("{0}@", info.materialCount);
            if(info.isEvolve) numberText.text = TextUtil.TextWhite(text);
            else { 
                // A Button is added here so the SetButtonInteractable call at the end finds it and
                // disables it.
                iconImage.gameObject.AddComponent<Button>();
                enable = false;
                numberText.text = TextUtil.TextRed(text);
            }
        }
        else if (info.useBookNo) {
            numberText.text = string.Format("n{0}", cInfo.Pawn.no);
        }
        else {
            numberText.enabled = false;
        }

        SetButtonInteractable(enable);
    }

    /// <summary>
    /// Starts with all five marks enabled. Placeholders then have every mark disabled; ADD keeps
    /// whatever sprite the icon already had. enable stays true for placeholders, so their Button
    /// stays interactable.
    /// </summary>
    public void SetInfo(CharaInfo cInfo, CharaIconInfo info)
    {
        bool enable = true;

        rarityImage.enabled = true;
        partyImage.enabled = true;
        newImage.enabled = true;
        numberText.enabled = true;
        favoriteImage.enabled = true;

        if (cInfo.IsDummyPawn) {
            rarityImage.enabled = false;
            partyImage.enabled = false;
            newImage.enabled = false;
            numberText.enabled = false;
            favoriteImage.enabled = false;
            if (cInfo.DummyPawnID == Constants.DummyPawnNum.ADD) {
            }
            else if (cInfo.DummyPawnID == Constants.DummyPawnNum.RELEASE) {
                iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_release");
            }
            else if (cInfo.DummyPawnID == Constants.DummyPawnNum.MATERIAL) {
                iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_select");
            }
            SetButtonInteractable(enable);
            return;
        }

        iconImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(cInfo.IconImageUrl), Constants.ICON_IMAGE_SIZE_WIDTH, Constants.ICON_IMAGE_SIZE_HEIGHT);

        // Each mark's GameObject follows its use flag, while Image.enabled narrows visibility
        // within an active mark.
        rarityImage.gameObject.SetActive(info.useRarity);
        if (info.useRarity) {
            rarityImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + string.Format("rarity_rank{0}", ComUtil.Clamp(cInfo.Rarity, RARITY_MIN, RARITY_MAX)));
        }
        else {
            rarityImage.enabled = false;
        }

        partyImage.gameObject.SetActive(info.party != PartyNum.NONE);
        if (info.party != PartyNum.NONE) {
            partyImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + partyResDictonary[info.party]);
            // With usePartyCheck, characters that already have a party mark cannot be picked.
            if (info.usePartyCheck == true) {
                enable = false;
            }
        }
        else {
            partyImage.enabled = false;
        }

        newImage.gameObject.SetActive(info.useNew);
        if (info.useNew) {
            // Inside an active new mark, the image shows only when the character's is_new value is
            // true.
            newImage.enabled = cInfo.Pawn.is_new.Value;
        }
        else {
            newImage.enabled = false;
        }

        favoriteImage.gameObject.SetActive(info.useFavorite);
        if (info.useFavorite) {
            favoriteImage.enabled = cInfo.IsFavoriteChara;
            if ((info.useFavoriteCheck == true) && (cInfo.IsFavoriteChara == true)) {
                enable = false;
            }
        }
        else {
            favoriteImage.enabled = false;
        }

        // The label is rewritten only when status data exists; otherwise it keeps its previous
        // text. The sort key picks the stat shown, and any other sort falls back to the level
        // label.
        if(cInfo.Pawn.data.status != null) {
            if (info.sort == Constants.SortNum.RACE) numberText.text = raceResDictonary[Constants.RaceDictonary[cInfo.Race]];
            else if(info.sort == Constants.SortNum.COST) numberText.text = cInfo.Cost.ToString();
            else if(info.sort == Constants.SortNum.VITAL) numberText.text = cInfo.Vitality.ToString();
            else if(info.sort == Constants.SortNum.ATTACK) numberText.text = cInfo.Attack.ToString();
            else if(info.sort == Constants.SortNum.RECOVER) numberText.text = cInfo.Recovery.ToString();
            else if(cInfo.IsMaxLevel) numberText.text = ":@";
            else numberText.text = string.Format(":{0}", cInfo.CurrentLevel);
        }

        // With a remaining cost of 10, a character costing 12 is disabled, while one costing 10
        // stays enabled.
        if(info.useCostCheck == true) {
            if (info.remainCosts < cInfo.Cost) {
                enable = false;
            }
        }
        // Disabled when level, normal skill level and limit rate are all at their maximum.
        if(info.useStrengthenCheck == true) {
            if (cInfo.IsMaxLevel && cInfo.IsMaxNormalSkillLevel && cInfo.IsMaxLimitRate) {
                enable = false;
            }
        }
        // Stays enabled only when the character is both at max level and IsEvolve is true.
        if(info.useEvolutionCheck == true) {
            if (!(cInfo.IsMaxLevel && cInfo.IsEvolve)) {
                enable = false;
            }
        }

        SetButtonInteractable(enable);
    }

    /// <summary>
    /// Shows the overlay and writes the number into its descendant named "Text", found with
    /// GameObjectHelper.FindDeep.
    /// </summary>
    public void Select(int number)
    {
        selectImage.gameObject.SetActive(true);
        GameObjectHelper.FindDeep(selectImage, "Text", false).GetComponent<Text>().text = number.ToString();
    }

    public void Deselect()
    {
        selectImage.gameObject.SetActive(false);
    }


    /// <summary>
    /// Icons with no Button are left unchanged, so enable has no effect on them.
    /// </summary>
    private void SetButtonInteractable(bool enable)
    {
        Button button = iconImage.gameObject.GetComponent<Button>();
        if (button != null) {
            button.interactable = enable;
        }
    }

    /// <summary>
    /// Loads every asset under the font path and uses the first Font found; if there is none, the
    /// label font stays as it was.
    /// </summary>
    void ChangePossessionFont()
    {
        Object[] objs = Resources.LoadAll("Fonts/Possession-Font-export");
        foreach (var obj in objs) {
            if (obj.GetType() == typeof(UnityEngine.Font)) {
                numberText.font = obj as UnityEngine.Font;
                break;
            }
        }
    }
}
