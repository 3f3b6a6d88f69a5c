/*
 * Plays a flare particle effect tinted with a given color on either the character side or the
 * enemy side, with a sound effect. Each start method tints the root system and its child systems,
 * activates and plays them, and sets that side's flag. Update polls the flag against the system's
 * stopped state. Both sides share one callback, so a later start replaces it, and the first side
 * to stop runs it and destroys the whole object.
 */
using UnityEngine;
using System;
using System.Linq;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// ダメージスキルエフェクト
	/// </summary>
	public class EffectDamageSkill : MonoBehaviour
	{
		/// <summary>
		/// キャラクターの閃光パーティクルのテクスチャ
		/// </summary>
		[SerializeField]
		private ParticleSystem particleCharaFlare = null;
		/// <summary>
		/// 敵の閃光パーティクルのテクスチャ
		/// </summary>
		[SerializeField]
		private ParticleSystem particleEnemyFlare = null;
		/// <summary>
		/// 演出したかどうか
		/// </summary>
		private bool isPlayedChara = false;
		/// <summary>
		/// 演出したかどうか
		/// </summary>
		private bool isPlayedEnemy = false;
		/// <summary>
		/// 終了時コールバック
		/// </summary>
		private Action callback;

		private void Awake ()
		{
			// Both systems are stopped and deactivated so neither shows until a start method is
			// called.
			if (particleCharaFlare.isPlaying)
				particleCharaFlare.Stop ();
			particleCharaFlare.gameObject.SetActive (false);
			if (particleEnemyFlare.isPlaying)
				particleEnemyFlare.Stop ();
			particleEnemyFlare.gameObject.SetActive (false);
		}
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start ()
		{

		}

		private void Update ()
		{
			// Each flag is cleared before the completion handler runs, so a stopped system does
			// not trigger it again on later frames.
			if (this.isPlayedChara) 
			{
				if (particleCharaFlare.isStopped) 
				{
					this.isPlayedChara = false;
					this.OnCompleteParticle ();
				}
			}
			if (this.isPlayedEnemy) 
			{
				if (particleEnemyFlare.isStopped) 
				{
					this.isPlayedEnemy = false;
					this.OnCompleteParticle ();
				}
			}
		}
		/// <summary>
		/// スキルエフェクト再生
		/// </summary>
		public void StartCharaDamageSkillEffect(Color effectColor, Action callback = null)
		{
			this.callback = callback;
			// Only RGB comes from effectColor; the system's own start alpha is kept. For example,
			// effectColor (1,0,0,0.2) with a start alpha of 0.8 gives (1,0,0,0.8).
			particleCharaFlare.startColor = new Color (effectColor.r, effectColor.g, effectColor.b, particleCharaFlare.startColor.a);
			// GetComponentsInChildren also returns the root system, and true includes inactive
			// children; the object was deactivated in Awake, so this is needed for every system to
			// be tinted.
			var particles = particleCharaFlare.GetComponentsInChildren<ParticleSystem> (true);
			if (particles != null) 
			{
				particles.ToList ().ForEach (particle => 
				{
					particle.startColor = new Color (effectColor.r, effectColor.g, effectColor.b, particle.startColor.a);
				});
			}
			particleCharaFlare.gameObject.SetActive (true);
			particleCharaFlare.Play ();
			// SE再生
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_DAMAGE_GROUP1);
			// The flag is set after Play, so Update sees isStopped false until the flare actually
			// ends.
			this.isPlayedChara = true;
		}
		/// <summary>
		/// スキルエフェクト再生
		/// </summary>
		public void StartEnemyDamageSkillEffect(Color effectColor, Action callback = null)
		{
			this.callback = callback;
			particleEnemyFlare.startColor = new Color (effectColor.r, effectColor.g, effectColor.b, particleEnemyFlare.startColor.a);
			var particles = particleEnemyFlare.GetComponentsInChildren<ParticleSystem> (true);
			if (particles != null) 
			{
				particles.ToList ().ForEach (particle => 
				{
					particle.startColor = new Color (effectColor.r, effectColor.g, effectColor.b, particle.startColor.a);
				});
			}
			particleEnemyFlare.gameObject.SetActive (true);
			particleEnemyFlare.Play ();
			// SE再生
			SoundManager.PlaySE (SeNum.BATTLE_SKILL_DAMAGE_GROUP1);
			this.isPlayedEnemy = true;
		}
		/// <summary>
		/// スキルエフェクトの終了
		/// </summary>
		private void OnCompleteParticle()
		{
			if (callback != null) 
				callback ();
			// Destroying the object ends the effect for both sides, so a flare still running on
			// the other side disappears without calling anything.
			Destroy (gameObject);
		}
	}
}
