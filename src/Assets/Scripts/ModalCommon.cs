/*
 * Options for the common modal, adding a close-button callback.
 */
using System;
using UnityEngine;

// モーダルオプション
public class ModalCommonOptions : ModalBaseOptions
{
	public Action closeButtonDelegate;	// 閉じるボタン打下イベント
}
