/*
 * Menu screen that turns taps on its named child buttons into navigation requests. Awake finds the
 * child object for each MenuButtonNum value and subscribes a throttled click handler, which plays
 * the tap sound and hands the button's enum value to navigationScript when one is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using UniRx;


/// <summary>
/// メニュー画面管理
/// </summary>
public class Menu : CanvasBase {

    public enum MenuButtonNum
    {
        NEWS = 0,
        PROFILE,
        OPTION,
        TAKEOVER,
        HELP,
        AGREEMENT,
        TITLE,
        POLICY
    }

    /// <summary>
    /// Keys must match the button GameObject names, and every enum value needs one entry, since
    /// initButton searches by value and taps look up by name.
    /// </summary>
    private Dictionary<string, MenuButtonNum> menuButtonDictonary = new Dictionary<string, MenuButtonNum>() {
        { "ButtonNews",MenuButtonNum.NEWS },
        { "ButtonProfile",MenuButtonNum.PROFILE },
        { "ButtonOption",MenuButtonNum.OPTION },
        { "ButtonTakeover",MenuButtonNum.TAKEOVER },
        { "ButtonHelp",MenuButtonNum.HELP },
        { "ButtonAgreement",MenuButtonNum.AGREEMENT },
        { "ButtonTitle",MenuButtonNum.TITLE },
        { "ButtonPrivacyPolicy",MenuButtonNum.POLICY }
    };

    private List<GameObject> menuButtonArray = new List<GameObject>();


	protected override void Awake()
	{
		base.Awake();
        initButton();
	}

	protected override void Start()
	{
		base.Start();
	}

    protected override void Update()
    {
        base.Update();
    }

    private void initButton()
    {
        foreach (MenuButtonNum val in Enum.GetValues(typeof(MenuButtonNum)))
        {
            MenuButtonNum num = val;
            // Reverse lookup from enum value to object name; First throws if a value has no entry.
            var ob = GameObjectHelper.FindDeep(this.transform, menuButtonDictonary.First(c => c.Value == num).Key, false);

            var button = ob.GetComponent<Button>();
            button.OnClickAsObservable()
                .ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME)).Subscribe(c =>
                {
                    onTappedMenuButton(button.name);
                });
            menuButtonArray.Add(ob);
        }
    }

    public void onTappedMenuButton(string name)
    {
        SoundManager.PlaySE(SeNum.UI_TAP);

        if (navigationScript != null)
        {
            navigationScript.OnTappedButtonMenu(menuButtonDictonary[name]);
        }
    }

}
