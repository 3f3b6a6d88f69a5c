/*
 * Animates one board piece changing color, in three iTween stages chained through named completion
 * messages. PlayConvertPieceAnimation shows a back light and particles in the piece's current
 * color, hides the real piece by zeroing its scale and shrinks a clone in its place. When the
 * clone's shrink ends, OnCompleteBeforeAnimation destroys the clone, switches the real piece to
 * the new color, shows a wave image and grows the piece back to its saved scale.
 * OnCompleteAfterAnimation then fades the wave out, and OnCompleteAnimation calls the callback and
 * destroys this effect. The stages share convertPieceObj, convertColor, defaultScale and callback,
 * so one instance serves one conversion.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// iTween reaches the stage methods by their string names sent to this object, so renaming
	/// OnCompleteBeforeAnimation, OnCompleteAfterAnimation or OnCompleteAnimation breaks the chain.
	/// </summary>
	public class EffectConvertPiece : MonoBehaviour
	{
		/// <summary>
		/// テクスチャへのパス
		/// </summary>
		private const string PieceTexturePath = "Puzzle/PieceConvertEffect/";
		/// <summary>
		/// 属性画像へのパス
		/// </summary>
		private const string PieceMaterialPath = "Puzzle/Materials/";
		/// <summary>
		/// 光演出エフェクト
		/// </summary>
		[SerializeField]
		private Image imageBackLight = null;
		/// <summary>
		/// 波演出エフェクト
		/// </summary>
		[SerializeField]
		private Image imageWave = null;
		/// <summary>
		/// パーティクルエフェクト
		/// </summary>
		[SerializeField]
		private ParticleSystem particleLight = null;
		/// <summary>
		/// 変換前アニメーションの時間
		/// </summary>
		[SerializeField, Header("変換前アニメーションの時間")]
		private float animationBeforeConvertTime=0.2f;
		/// <summary>
		/// 変換後アニメーションの時間
		/// </summary>
		[SerializeField, Header("変換後アニメーションの時間")]
		private float animationAfterConvertTime=0.3f;
		/// <summary>
		/// フェードアウトの時間
		/// </summary>
		[Header("フェードアウトの時間"), SerializeField]
		private float animationFadeOutTime=0.1f;
		/// <summary>
		/// 円画像の初期サイズ倍率
		/// </summary>
		[SerializeField, Header("円画像の初期サイズ倍率")]
		private float initWaveSize=1.2f;
		/// <summary>
		/// 変更対象のピースオブジェクト
		/// </summary>
		private GameObject convertPieceObj = null;
		/// <summary>
		/// 変換後の色
		/// </summary>
		private PieceColor convertColor = PieceColor.NONE;
		/// <summary>
		/// 色変更後に呼ぶメソッド
		/// </summary>
		private Action callback = null;
		/// <summary>
		/// 変更対象のデフォルトスケール
		/// </summary>
		private Vector3 defaultScale = new Vector3();
		/// <summary>
		/// 透明度(白歯0)
		/// </summary>
		private Color transparencyColor = new Color (1, 1, 1, 0);
		/// <summary>
		/// 色(白)
		/// </summary>
		private Color defaultColor = new Color (1, 1, 1, 1);
		/// <summary>
		/// 背景画像リスト
		/// </summary>
		Dictionary<PieceColor, string> effectBackLightImageDictionary = new Dictionary<PieceColor, string>()
		{
			{ PieceColor.FIRE, "ef_ex06-1_backlight_red" },
			{ PieceColor.WATER, "ef_ex06-1_backlight_blue" },
			{ PieceColor.WIND, "ef_ex06-1_backlight_green" },
			{ PieceColor.LIGHT, "ef_ex06-1_backlight_yellow" },
			{ PieceColor.DARK, "ef_ex06-1_backlight_pueple" },
			{ PieceColor.LIFE, "ef_ex06-1_backlight_pink" },
			{ PieceColor.MIRACLE, "ef_ex06-1_backlight_rainbow" },
			{ PieceColor.JAMMING, "ef_ex06-1_backlight_black" },
			{ PieceColor.BOMB, "ef_ex06-1_backlight_gray" },
			{ PieceColor.FREEZE, "ef_ex06-1_backlight_white" },
		};
		/// <summary>
		/// 光生成マテリアルリスト
		/// </summary>
		Dictionary<PieceColor, string> effectLightMaterialDictionary = new Dictionary<PieceColor, string>()
		{
			{ PieceColor.FIRE, "eff_light_red" },
			{ PieceColor.WATER, "eff_light_blue" },
			{ PieceColor.WIND, "eff_light_green" },
			{ PieceColor.LIGHT, "eff_light_yellow" },
			{ PieceColor.DARK, "eff_light_purple" },
			{ PieceColor.LIFE, "eff_light_pink" },
			{ PieceColor.MIRACLE, "eff_light_rainbow" },
			{ PieceColor.JAMMING, "eff_light_black" },
			{ PieceColor.BOMB, "eff_light_gray" },
			{ PieceColor.FREEZE, "eff_light_white" },
		};
		/// <summary>
		/// 波生成テクスチャリスト
		/// </summary>
		Dictionary<PieceColor, string> effectWaveImageDictionary = new Dictionary<PieceColor,string>()
		{
			{ PieceColor.FIRE, "ef_ex06-2_wave_red" },
			{ PieceColor.WATER, "ef_ex06-2_wave_blue" },
			{ PieceColor.WIND, "ef_ex06-2_wave_green" },
			{ PieceColor.LIGHT, "ef_ex06-2_wave_yellow" },
			{ PieceColor.DARK, "ef_ex06-2_wave_purple" },
			{ PieceColor.LIFE, "ef_ex06-2_wave_yellow" },
			{ PieceColor.MIRACLE, "ef_ex06-2_wave_rainbow" },
			{ PieceColor.JAMMING, "ef_ex06-2_wave_black" },
			{ PieceColor.BOMB, "ef_ex06-2_wave_gray" },
			{ PieceColor.FREEZE, "ef_ex06-2_wave_white" },
		};

		/// <summary>
		/// Both images start inactive and fully transparent, so neither appears before a conversion
		/// is played.
		/// </summary>
		private void Awake()
		{
			imageBackLight.gameObject.SetActive (false);
			imageBackLight.color = transparencyColor;
			imageWave.gameObject.SetActive (false);
			imageWave.color = transparencyColor;
			// Stops particles that play on awake, so light appears only when
			// PlayConvertPieceAnimation calls Play.
			if (particleLight.isPlaying) 
			{
				particleLight.Stop ();
			}
		}

		void Start ()
		{
		}

		void Update ()
		{
			
		}

		/// <summary>
		/// 色変化演出再生
		/// </summary>
		public void PlayConvertPieceAnimation(GameObject convertPieceObj, PieceColor convertColor, Action callback = null)
		{
			this.convertPieceObj = convertPieceObj;
			this.convertColor = convertColor;
			this.callback = callback;
			// The piece's colorIndex still holds its old color here, so the back light and light
			// particles show the source color. Only the later wave uses convertColor.
			PieceColor color = (PieceColor)convertPieceObj.GetComponent<Piece>().colorIndex;
			// 背景光セット. 
			imageBackLight.sprite = Resources.Load<Sprite>(PieceTexturePath + effectBackLightImageDictionary[color]);
			imageBackLight.color = this.defaultColor;
			imageBackLight.gameObject.SetActive(true);
			// 光生成セット
			particleLight.GetComponent<ParticleSystemRenderer>().material = Resources.Load<Material>(PieceMaterialPath + effectLightMaterialDictionary[color]);
			particleLight.Play();
			// 変更前ピースの複製
			GameObject obj = GameObject.Instantiate (convertPieceObj) as GameObject;
			Piece piece = obj.GetComponent<Piece>();
			piece.ChangeColor(convertPieceObj.GetComponent<Piece>().colorIndex, false, null);
			// 元のピースのスケールを保存して見えなくする
			this.defaultScale = convertPieceObj.transform.localScale;
			// The fade and the clone shrink that follow both run for animationBeforeConvertTime
			// (0.2 s by default), so the back light reaches alpha 0 as the clone reaches scale 0.
			// The shrink's completion is sent to this object with the clone as its argument.
			convertPieceObj.transform.localScale = Vector3.zero;
			// 背景光をフェードアウト
			iTween.ValueTo (imageBackLight.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 1.0f,
				Constants.ITWEEN_PARAM_TO, 0.0f,
				Constants.ITWEEN_PARAM_TIME, this.animationBeforeConvertTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, (Action<System.Object>)((System.Object newValue) => { OnUpdateAlpha (imageBackLight, (float)newValue); }),
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
			// 複製したピースを縮小させて見えなくする
			iTween.ScaleTo(piece.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_SCALE, new Vector3(0f, 0f, 0f),
				Constants.ITWEEN_PARAM_TIME, this.animationBeforeConvertTime, 
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteBeforeAnimation",
				Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, piece.gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}

		/// <summary>
		/// カラーのアニメーション
		/// </summary>
		/// <param name="image">画像</param>
		/// <param name="value">値</param>
		public void OnUpdateAlpha(Image image, float value)
		{
			// Only alpha changes; RGB stays white so the sprite keeps its own colors. For example,
			// a tween value of 0.5 draws it half transparent.
			image.color = new Color (1.0f, 1.0f, 1.0f, value);
		}

		/// <summary>
		/// 色変化演出前のアニメーション終了時のコールバック(Piece消して、属性表現発動)
		/// </summary>
		public void OnCompleteBeforeAnimation(GameObject coverObj)
		{
			// 色変化演出のパーティクルSTOP
			if (particleLight.isPlaying) 
			{
				// The source-color particles end here, because the piece is about to take its new
				// color.
				particleLight.Stop ();
			}
			Destroy (coverObj);
			// 背景画像を非表示
			imageBackLight.gameObject.SetActive (false);
			// 色の差し替え
			convertPieceObj.GetComponent<Piece> ().ChangeRenderer (convertColor);
			// 波演出
			imageWave.sprite = Resources.Load<Sprite>(PieceTexturePath + effectWaveImageDictionary[convertColor]);
			// Alpha is set to 0 before the wave is activated so it cannot flash at full opacity
			// for a frame before the fade-in tween starts.
			imageWave.color = transparencyColor;
			// The tweens that follow all last animationAfterConvertTime (0.3 s by default). The
			// wave fades in while scaling down from initWaveSize (1.2 on x and y) to its normal
			// size, and the piece grows from zero back to defaultScale. That growth's completion
			// triggers OnCompleteAfterAnimation. With the default times, the whole effect takes
			// 0.2 + 0.3 + 0.1 = 0.6 s.
			imageWave.gameObject.SetActive(true);
			// 波画像が不透明に
			iTween.ValueTo (imageWave.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 0.0f,
				Constants.ITWEEN_PARAM_TO, 1.0f,
				Constants.ITWEEN_PARAM_TIME, this.animationAfterConvertTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, (Action<System.Object>)((System.Object newValue) => { OnUpdateAlpha (imageWave, (float)newValue); }),
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));
			// 波画像を初期サイズ倍率から元のサイズへ
			iTween.ScaleFrom(imageWave.gameObject, iTween.Hash(Constants.ITWEEN_PARAM_X, this.initWaveSize,
				Constants.ITWEEN_PARAM_Y, this.initWaveSize,
				Constants.ITWEEN_PARAM_TIME, this.animationAfterConvertTime));
			// 色変化後演出
			iTween.ScaleTo(convertPieceObj, iTween.Hash(Constants.ITWEEN_PARAM_SCALE, this.defaultScale,
				Constants.ITWEEN_PARAM_TIME, this.animationAfterConvertTime, 
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteAfterAnimation",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}

		/// <summary>
		/// フェードアウトアニメーション実行
		/// </summary>
		public void OnCompleteAfterAnimation()
		{
			// 波消す
			iTween.ValueTo (imageWave.gameObject, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 1.0f,
				Constants.ITWEEN_PARAM_TO, 0.0f, 
				Constants.ITWEEN_PARAM_TIME, this.animationFadeOutTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, (Action<System.Object>)((System.Object newValue) => { OnUpdateAlpha (imageWave, (float)newValue); }),
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteAnimation",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}

		/// <summary>
		/// 変換後演出の終了時
		/// </summary>
		public void OnCompleteAnimation()
		{
			// The callback runs before Destroy. Unity defers the destruction to the end of the
			// frame, so the effect object still exists while the callback runs. Only this effect
			// object is destroyed; the recolored piece remains.
			if (callback != null) 
				callback ();
			Destroy (gameObject);
		}
	}
}
