/*
 * Fills one sphere icon widget from a user sphere record and a set of display options. SetInfo
 * first turns on every part except the release text. A negative sphere_id stops early: if it
 * equals the SlotNum.None value, only the release mark and release text are shown, and for any
 * other negative id the parts stay enabled with their earlier sprites. Otherwise the sphere's
 * group id picks a base name from the static table, which is used for both the icon and a
 * "label_"-prefixed effect sprite. The character image comes from the pawn's downloaded icon.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

public class SphereIcon : MonoBehaviour {

    public enum EffectNum {
        NONE = -1,
        STATUS_UP = 1,
        RESIST_ABNORMAL = 2,
        GRANT_ABNORMAL = 3,
        HP_RECOVERY = 4,
        SKILL_REDUCTION = 5,
        DAMAGE_UP = 6,
        DAMAGE_REDUCTION = 7
    };

    /// <summary>
    /// Maps sphere group ids 1 to 7 to texture base names under the common texture path, matching
    /// EffectNum's non-NONE values; SetInfo and SphereLargeIcon index it by group_id, so a group id
    /// missing here throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<int, string> EffectResDictonary = new Dictionary<int, string> {
        {1 , "sphere_statusup"},
        {2 , "sphere_debuffresist"},
        {3 , "sphere_debuff"},
        {4 , "sphere_recovery"},
        {5 , "sphere_piececount"},
        {6 , "sphere_damageup"},
        {7 , "sphere_reduction"}
    };
    
    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private Image charaImage;

    [SerializeField]
    private Image effectImage;

    [SerializeField]
    private Text explainText;

    [SerializeField]
    private Text releaseText;


	// Use this for initialization
	void Start () {
        

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetInfo(UserBox_UserSphere_TableJson json, SphereIconInfo info) {
        this.iconImage.enabled  = true;
        this.charaImage.enabled = true;
        this.effectImage.enabled = true;
        this.explainText.enabled = true;
        this.releaseText.enabled = false;

        // A null sphere_id fails the lifted comparison and falls through to the normal path, which
        // then reads json.sphere.
        if (json.sphere_id != null && json.sphere_id < 0 ) {
            if (json.sphere_id == (int)SphereInfo.SlotNum.None) {
                this.iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "mark_release_sphere");
                this.releaseText.enabled = true;
                this.charaImage.enabled  = false;
                this.effectImage.enabled = false;
                this.explainText.enabled = false;
            }
            return;
        }

        // Resourcesから取得
        this.iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + EffectResDictonary[(int)json.sphere.group_id]);

        this.charaImage.enabled = info.useChara;
        // A missing pawn hides the character image even when info.useChara is true.
        if (info.pawn == null) {
            this.charaImage.enabled  = false;
        } else {
            this.charaImage.sprite = DLImage.GetSprite(ComUtil.FilenameWithUrl(info.pawn.IconImageUrl),Constants.ICON_IMAGE_SIZE_WIDTH, Constants.ICON_IMAGE_SIZE_HEIGHT);
        }

        this.effectImage.enabled = info.useEffect;
        // The effect sprite is loaded even when useEffect hides it, so enabling the image later
        // shows the right label.
        this.effectImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + "label_" + EffectResDictonary[(int)json.sphere.group_id]);
        
        this.explainText.enabled = info.useExplain;
        this.explainText.text = json.sphere.data.detail;
    }
}
