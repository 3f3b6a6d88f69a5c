/*
 * Awake wires the two buttons. Each plays the tap sound; one asks the navigation for the help
 * page, and the other pushes the how-to-play canvas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ヘルプ画面 (ヘルプのWebページと遊び方)
/// </summary>
public class Help : CanvasBase {

	[SerializeField] private Button helpButton;
	[SerializeField] private Button howToPlayButton;

	protected override void Awake() {
		base.Awake();
		helpButton.onClick.AddListener(() => {
			SoundManager.PlaySE(SeNum.UI_TAP);
			navigationScript.OnTappedButtonHelp();
		});
		howToPlayButton.onClick.AddListener(() => {
			SoundManager.PlaySE(SeNum.UI_TAP);
			navigationScript.PushCanvas(Navigation.CanvasNum.HOW_TO_PLAY);
		});
	}
}
