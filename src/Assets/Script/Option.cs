/*
 * Binds the option screen's sliders and toggles to the sound settings and the notification flag.
 * Init copies the current values into the controls. Each change handler writes its value back and
 * saves it. The notification toggle also sends the setting to the server through
 * EditProfileProcedures and ignores the result.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// オプション画面 (BGM・SEの音量とミュート、プッシュ通知)
/// </summary>
public class Option : CanvasBase {

	[SerializeField] private Slider bgmSlider;
	[SerializeField] private Slider seSlider;
	[SerializeField] private Toggle muteToggle;
	[SerializeField] private Toggle notificationToggle;

	protected override void Awake() {
		base.Awake();
		bgmSlider.onValueChanged.AddListener(OnBGMSlide);
		seSlider.onValueChanged.AddListener(OnSESlide);
		muteToggle.onValueChanged.AddListener(OnMuteToggle);
		notificationToggle.onValueChanged.AddListener(OnNotificationToggle);
	}

	public override void Init() {
		bgmSlider.value = SoundManager.Instance.Volume.bgmVolume;
		seSlider.value = SoundManager.Instance.Volume.seVolume;
		muteToggle.isOn = SoundManager.Instance.Volume.mute;
		notificationToggle.isOn = DataManager.EnableNotification;
	}

	public void OnBGMSlide(float value) {
		SoundManager.Instance.Volume.bgmVolume = value;
		SoundManager.Instance.Volume.Save();
	}

	public void OnSESlide(float value) {
		SoundManager.Instance.Volume.seVolume = value;
		SoundManager.Instance.Volume.Save();
	}

	public void OnMuteToggle(bool isOn) {
		SoundManager.Mute(isOn);
		SoundManager.Instance.Volume.Save();
	}

	/// <summary>
	/// プッシュ通知の設定をサーバーへ送る (user.set)
	/// </summary>
	public void OnNotificationToggle(bool isOn) {
		// Init sets this toggle from the same flag, and a toggle fires onValueChanged when its
		// value changes, so this check keeps that from sending a request.
		if (DataManager.EnableNotification == isOn) {
			return;
		}
		DataManager.EnableNotification = isOn;
		new EditProfileProcedures(this).Start(delegate(List<Message> messageList, bool IsError) {
		});
	}
}
