/*
 * Sends taps on the character menu's eight buttons to the navigation. Awake maps each button to
 * its CharaButtonNum value and subscribes to its clicks through ThrottleFirst, so repeat taps
 * within Constants.BUTTON_DISABLE_TIME milliseconds are dropped. Each accepted tap plays the tap
 * sound and calls OnTappedButtonChara with that value; when navigationScript is null, only the
 * sound plays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// キャラ画面 (一覧・強化・進化・売却・図鑑・スフィア・パーティ編成へ)
/// </summary>
public class Chara : CanvasBase {

	public enum CharaButtonNum {
		EDIT = 0,
		CHARA_LIST,
		STRENGTHEN,
		EVOLUTION,
		CHARA_SELL,
		BOOK,
		SPHERE_LIST,
		SPHERE_SELL,
	}

	[SerializeField] private Button buttonEdit, buttonCharaList, buttonStrengthen, buttonEvolution, buttonCharaSell, buttonBook, buttonSphereList, buttonSphereSell;

	protected override void Awake() {
		base.Awake();

		var buttons = new Dictionary<CharaButtonNum, Button> {
			{ CharaButtonNum.EDIT, buttonEdit },
			{ CharaButtonNum.CHARA_LIST, buttonCharaList },
			{ CharaButtonNum.STRENGTHEN, buttonStrengthen },
			{ CharaButtonNum.EVOLUTION, buttonEvolution },
			{ CharaButtonNum.CHARA_SELL, buttonCharaSell },
			{ CharaButtonNum.BOOK, buttonBook },
			{ CharaButtonNum.SPHERE_LIST, buttonSphereList },
			{ CharaButtonNum.SPHERE_SELL, buttonSphereSell },
		};
		foreach (var pair in buttons) {
			// The key is copied into a local so each subscription's lambda keeps its own button's
			// value.
			CharaButtonNum num = pair.Key;
			pair.Value.OnClickAsObservable()
				.ThrottleFirst(TimeSpan.FromMilliseconds(Constants.BUTTON_DISABLE_TIME))
				.Subscribe(_ => OnTappedCharaButton(num));
		}
	}

	protected override void Start() {
		base.Start();
	}

	protected override void Update() {
		base.Update();
	}

	public void OnTappedCharaButton(CharaButtonNum num) {
		SoundManager.PlaySE(SeNum.UI_TAP);
		if (navigationScript != null) {
			navigationScript.OnTappedButtonChara(num);
		}
	}
}
