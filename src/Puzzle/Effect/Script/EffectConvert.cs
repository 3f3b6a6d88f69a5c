/*
 * Plays a color-conversion particle effect and reports when it ends. PlayAnime looks up material
 * names by color in three tables, loads them from Resources and starts the back-light system.
 * Update polls each frame and, once the back-light system has stopped after a PlayAnime, runs the
 * stored callback once. Awake hides and stops the back-light system, so nothing shows before
 * PlayAnime.
 */
using UnityEngine;
using StansAssets.Animation;
using System.Collections.Generic;
using System;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 色変換演出
	/// </summary>
	public class EffectConvert : MonoBehaviour
	{
		/// <summary>
		/// 属性画像へのパス
		/// </summary>
		private const string PieceMaterialPath = "Puzzle/Materials/";
		/// <summary>
		/// 背景光パーティクル
		/// </summary>
		[SerializeField]
		private ParticleSystem particleBackLight = null;
		/// <summary>
		/// 光生成パーティクル
		/// </summary>
		[SerializeField]
		private ParticleSystem particleLight = null;
		/// <summary>
		/// 波生成パーティクル
		/// </summary>
		[SerializeField]
		private ParticleSystem particleWave = null;
		/// <summary>
		/// マテリアル格納リスト 背景光
		/// </summary>
		Dictionary<PieceColor, string> effectBackLightMaterialDictionary = new Dictionary<PieceColor, string>()
		{
			{ PieceColor.FIRE, "eff_back_light_red" },
			{ PieceColor.WATER, "eff_back_light_blue" },
			{ PieceColor.WIND, "eff_back_light_green" },
			{ PieceColor.LIGHT, "eff_back_light_yellow" },
			{ PieceColor.DARK, "eff_back_light_purple" },
			{ PieceColor.LIFE, "eff_back_light_pink" },
			{ PieceColor.MIRACLE, "eff_back_light_rainbow" },
			{ PieceColor.JAMMING, "eff_back_light_black" },
			{ PieceColor.BOMB, "eff_back_light_gray" },
			{ PieceColor.FREEZE, "eff_back_light_white" },
		};
		/// <summary>
		/// マテリアル格納リスト 光生成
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
		/// マテリアル格納リスト 波生成
		/// </summary>
		Dictionary<PieceColor, string> effectWaveMaterialDictionary = new Dictionary<PieceColor, string>()
		{
			{ PieceColor.FIRE, "eff_wave_red" },
			{ PieceColor.WATER, "eff_wave_blue" },
			{ PieceColor.WIND, "eff_wave_green" },
			{ PieceColor.LIGHT, "eff_wave_yellow" },
			{ PieceColor.DARK, "eff_wave_purple" },
			{ PieceColor.LIFE, "eff_wave_pink" },
			{ PieceColor.MIRACLE, "eff_wave_rainbow" },
			{ PieceColor.JAMMING, "eff_wave_black" },
			{ PieceColor.BOMB, "eff_wave_gray" },
			{ PieceColor.FREEZE, "eff_wave_white" },
		};
		/// <summary>
		/// 終了時コールバック
		/// </summary>
		private System.Action callback;
		/// <summary>
		/// 演出して良いかどうか
		/// </summary>
		private bool isPlayed = false;

		private void Awake()
		{
			particleBackLight.gameObject.SetActive (false);
			// Stops a system set to play on awake, so the effect stays idle until PlayAnime starts
			// it.
			if (particleBackLight.isPlaying) 
			{
				particleBackLight.Stop ();
			}
		}

		void Start ()
		{
			
		}

		void Update ()
		{
			// The flag keeps the callback from firing before any PlayAnime; clearing it makes the
			// callback fire once per play, even though isStopped stays true on later frames.
			if (this.isPlayed && particleBackLight.isStopped)
			{
				GFTLog.D ("EffectConvert Do callback", true);
				if (this.callback != null)
					this.callback ();
				this.isPlayed = false;
			}
		}

		/// <summary>
		/// アニメーション再生
		/// </summary>
		/// <param name="colorIndex">色番号</param>
		/// <param name="convertColor">色番号</param>
		public void PlayAnime(int colorIndex, int convertColor, System.Action callback = null)
		{
			// A second PlayAnime before the first finishes replaces this callback, so only the
			// latest one runs.
			this.callback = callback;
			// The int is cast without a check; a value that is not one of the ten keys makes the
			// lookups below throw KeyNotFoundException. The back light and the light use this
			// source color, and the wave uses convertColor. For example, FIRE to WATER loads
			// "Puzzle/Materials/eff_back_light_red" and "eff_wave_blue".
			PieceColor color = (PieceColor)colorIndex;
			// 背景光
			particleBackLight.GetComponent<ParticleSystemRenderer>().material = Resources.Load<Material>(PieceMaterialPath + effectBackLightMaterialDictionary[color]);
			// 光生成
			particleLight.GetComponent<ParticleSystemRenderer>().material = Resources.Load<Material>(PieceMaterialPath + effectLightMaterialDictionary[color]);
			// 波生成
			particleWave.GetComponent<ParticleSystemRenderer>().material = Resources.Load<Material>(PieceMaterialPath + effectWaveMaterialDictionary[(PieceColor)convertColor]);
			// Update only reads the flag on a later frame, after Play below has made isStopped
			// false, so the callback waits for the run to end.
			this.isPlayed = true;
			// 再生
			particleBackLight.gameObject.SetActive(true);
			particleBackLight.Play();
		}
	}
}
