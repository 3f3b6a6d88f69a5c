/*
 * Fills the friend-request panel in Awake with the helper user's name, comment, last login, rank
 * and team leader icon, and ends its animation as soon as the slide-in completes.
 */
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;

/**
 *
 *  ResultRequestFriend - フレンド申請治画面のクラス.
 * 
 */
public class ResultRequestFriend : CanvasResultBase
{
    [SerializeField]
    GameObject window;

    protected override void Awake() {
        base.Awake();
        // With no helper user, the texts keep their existing content.
        if(DataManager.Helper_User != null) {
            GameObjectHelper.FindGameObject(window, "TextHelperName").GetComponent<Text>().text = DataManager.Helper_User.name;
            GameObjectHelper.FindGameObject(window, "TextComment").GetComponent<Text>().text = DataManager.Helper_User.data.comment;
            // Last login is shown only when a sign-in time exists, as a yellow time-ago string.
            if(DataManager.Helper_User.signed_at != null) {
                GameObjectHelper.FindGameObject(window, "TextLastLogin").GetComponent<Text>().text = TextUtil.TextYellow(TimeUtil.SecondsValueBeforeDHMStringFromNow((long)DataManager.Helper_User.signed_at));
            }
            // The rank is drawn inside a pink rich-text color tag.
            GameObjectHelper.FindGameObject(window, "TextRank").GetComponent<Text>().text = "<color=#ff4488>" + (int)DataManager.Helper_User.data.rank + "</color>";
            var info = GameObjectHelper.FindGameObject(window, "CharaIcon").GetComponent<CharaIcon>();
            info.SetInfo(new CharaInfo(DataManager.Helper_User.team_leader), new CharaIconInfo {
                useRarity = true,
                useNew = false,
                useFavorite = false,
                usePartyCheck = false,
                useFavoriteCheck = false,
                useCostCheck = false
            });
        }
    }
    // Use this for initialization
    protected override void Start() {
        base.Start();
    }

    //Update is called once per frame
    protected override void Update() {
        base.Update();
    }

    //animation callback
    protected override void CompleteSlideInHandler() {
        // This panel has no count-up stages, so both flags clear right after the slide-in and the
        // navigation button is switched.
        isMovementAnimating = false;
        isAnimating = false;
        navigationScript.ChangeButton();
    }
}
