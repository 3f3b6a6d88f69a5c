/*
 * Modal dialogs. Show instantiates a prefab from Resources by name, and SetUp copies the options,
 * fills the texts and wires both buttons to the click handlers. A click plays a sound and then
 * takes one of two paths. Without auto close, it runs the button's delegate at once and the modal
 * stays. With auto close, it waits ANIMATION_TIME, destroys the modal and only then runs the
 * delegate. The isClosing flag allows one auto close per modal, shared by both buttons.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// モーダルの表示オプション
/// </summary>
public class ModalBaseOptions {
	public bool   useAutoClose = true;		// ボタン打下で自動で閉じるか
	public bool   useOverlay   = true;		// 背面の操作を止めるか
	/// <summary>
	/// With useAutoClose on, this runs only after the close wait and Destroy. Otherwise it runs at
	/// once. A null delegate means the button only closes the modal or does nothing.
	/// </summary>
	public Action positiveButtonDelegate;	// 決定ボタン打下イベント
	public Action negativeButtonDelegate;	// キャンセルボタン打下イベント
	public string positiveButtonTitle;
	public string negativeButtonTitle;
}

/// <summary>
/// モーダルの基底 (Resources の Prefabs/Modal/ からプレハブを生成する)
/// </summary>
public class ModalBase : PriveFenClientBaseBehaviour {

	public const string RESOURCE_MODAL_PATH = "Prefabs/Modal/";

	[SerializeField] protected Text   titleText;
	[SerializeField] protected Text   bodyText;
	[SerializeField] protected Button positiveButton;
	[SerializeField] protected Button negativeButton;

	protected bool useAutoClose = true;
	protected bool useOverlay   = true;

	private Action positiveButtonDelegate;
	private Action negativeButtonDelegate;
	private bool   isClosing;

	//---------------------------------------------------------------
	// Show
	//---------------------------------------------------------------
	public static ModalBase Show(string prefabName, string title, string body = null, ModalBaseOptions options = null)
	{
		// The prefab must exist under RESOURCE_MODAL_PATH with a ModalBase on its root object. For
		// example, prefabName "Confirm" loads "Prefabs/Modal/Confirm".
		GameObject modalObject = Instantiate(Resources.Load<GameObject>(RESOURCE_MODAL_PATH + prefabName));

		ModalBase modalView = modalObject.GetComponent<ModalBase>();
		modalView.SetUp(title, body, options ?? new ModalBaseOptions());
		return modalView;
	}

	//---------------------------------------------------------------
	// OpenTransition
	//---------------------------------------------------------------
	public void OpenTransition(Action completion = null)
	{
		gameObject.SetActive(true);
		CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
			if(completion != null)
			{
				completion();
			}
		});
	}

	//---------------------------------------------------------------
	// CloseTransition
	//---------------------------------------------------------------
	public void CloseTransition(Action completion)
	{
		// Destroy runs before the completion, so a button delegate runs with the modal already
		// marked for destruction. Calling this method directly bypasses the isClosing guard.
		CoroutineCommon.CallWaitForSeconds(Constants.ANIMATION_TIME, () => {
			Destroy(gameObject);
			if(completion != null)
			{
				completion();
			}
		});
	}

	//---------------------------------------------------------------
	// OnClickPositiveButton
	//---------------------------------------------------------------
	public virtual void OnClickPositiveButton()
	{
		// The sound plays even when the click is then ignored because a close is already under
		// way.
		SoundManager.PlaySE(SeNum.UI_TAP);
		OnClickButton(positiveButtonDelegate);
	}

	//---------------------------------------------------------------
	// OnClickNegativeButton
	//---------------------------------------------------------------
	public virtual void OnClickNegativeButton()
	{
		SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);
		OnClickButton(negativeButtonDelegate);
	}

	private void OnClickButton(Action buttonDelegate)
	{
		if(this.useAutoClose)
		{
			// Stops a second tap, on either button, during the close wait; without this check
			// Destroy and a delegate would run twice. The flag is never reset because the object
			// is destroyed.
			if(this.isClosing)
			{
				return;
			}
			this.isClosing = true;
			CloseTransition(buttonDelegate);
		}
		else if(buttonDelegate != null)
		{
			buttonDelegate();
		}
	}

	private void SetUp(string title, string body, ModalBaseOptions options)
	{
		this.useAutoClose           = options.useAutoClose;
		this.useOverlay             = options.useOverlay;
		this.positiveButtonDelegate = options.positiveButtonDelegate;
		this.negativeButtonDelegate = options.negativeButtonDelegate;

		if(this.titleText != null)
		{
			// A null title clears the field, while a null body keeps the prefab's own text.
			this.titleText.text = title ?? string.Empty;
		}
		if(this.bodyText != null && body != null)
		{
			this.bodyText.text = body;
		}
		SetUpButton(this.positiveButton, options.positiveButtonTitle, OnClickPositiveButton);
		SetUpButton(this.negativeButton, options.negativeButtonTitle, OnClickNegativeButton);
	}

	private static void SetUpButton(Button button, string title, UnityEngine.Events.UnityAction onClick)
	{
		if(button == null)
		{
			return;
		}
		button.onClick.AddListener(onClick);
		// The true argument also searches inactive children. A null title leaves the prefab's
		// label text as it is.
		Text label = button.GetComponentInChildren<Text>(true);
		if(title != null && label != null)
		{
			label.text = title;
		}
	}
}
