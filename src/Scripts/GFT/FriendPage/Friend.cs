/*
 * Drives the friend page menu, a canvas with four buttons: friend list, requests, search and
 * sending BP. In Awake, each FriendButtonNum value is bound to the child button whose name maps to
 * it in friendButtonDictonary. Clicks are throttled, play a tap sound and pass the enum value to
 * navigationScript, which is inherited from CanvasBase. Init shows the pending friend-request
 * count on the page badge and asks navigation to refresh its own badges. When navigationScript is
 * null, a tap only plays the sound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UnityEngine.EventSystems;
using Dorroto.PriveFenClient.Sdk.Model;

#pragma warning disable 414
public class Friend : CanvasBase
{
    public enum FriendButtonNum {
        LIST,
        REQUEST,
        SEARCH,
        BP,
    }
    /// <summary>
    /// Two-way mapping. InitButton finds the key for each enum value, and OnTappedFriendButton
    /// finds the enum value for a name. Each enum value therefore needs one entry, and each key
    /// must match a child object name in the scene.
    /// </summary>
    private Dictionary<string, FriendButtonNum> friendButtonDictonary = new Dictionary<string, FriendButtonNum>{
        { "ButtonFriendList", FriendButtonNum.LIST },
        { "ButtonFriendRequest", FriendButtonNum.REQUEST },
        { "ButtonFriendSearch", FriendButtonNum.SEARCH },
        { "ButtonSendBP", FriendButtonNum.BP },
    };

    /// <summary>
    /// Filled in enum declaration order during Awake.
    /// </summary>
    private List<GameObject> friendButtonArray = new List<GameObject>();

    protected override void Awake()
    {
        base.Awake();

        InitButton();
    }

    public override void Init()
    {
        InitDisplay();
    }

    protected override void Start()
    {
        base.Start();
    }
    protected override void Update()
    {
        base.Update();
    }

    private void InitDisplay()
    {
        int requestCount = DataManager.FriendRequestFindByRequestListResponse.RequestCount;

        GameObject badge = GameObjectHelper.FindDeep(gameObject, "NavigationBadge");
        // The badge shows the number of received friend requests cached in DataManager's
        // request-list response.
        ComUtil.BadgeDisplay(badge, requestCount);

        if (navigationScript != null) {
            navigationScript.UpdateBadgeDisplay();
        }
    }

    private void InitButton()
    {
        foreach (FriendButtonNum num in System.Enum.GetValues(typeof(FriendButtonNum))) {
            // First throws if an enum value has no dictionary entry. The FindDeep call passes
            // false as its third argument.
            GameObject buttonObj = GameObjectHelper.FindDeep(gameObject.transform,
                                                             (friendButtonDictonary.First(c => c.Value == num)).Key,
                                                             false);

            Button button = buttonObj.GetComponent<Button>();
            // ThrottleFirst passes the first click and ignores further clicks for
            // Constants.BUTTON_DISABLE_TIME milliseconds, so a double tap triggers the action
            // once.
            button.OnClickAsObservable()
                .ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
                .Subscribe(c => OnTappedFriendButton(button.name));
            friendButtonArray.Add(buttonObj);
        }
    }

    public void OnTappedFriendButton(string name)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        if (navigationScript != null) {
            // The dictionary indexer throws for a name that is not a key. The method is public, so
            // callers must pass one of the four names.
            navigationScript.OnTappedButtonFriend(friendButtonDictonary[name]);
        }
    }
}
