/*
 * Game instructions screen with no behaviour of its own; Awake, Start and Update only forward to
 * the CanvasBase versions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using NCMB;
using JsonFx.Json;


/// <summary>
/// ゲーム説明画面管理クラス
/// </summary>
public class HowToPlay : CanvasBase {
	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

    protected override void Update()
    {
        base.Update();
    }

}
