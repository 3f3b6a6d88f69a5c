/*
 * Plays the particle system on the child named "Effect" once and destroys its own object after the
 * particles stop playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
  public class EffectSlashParticle : UIBehaviour
  {
    private ParticleSystem Particle;

    protected override void Awake()
    {
      Particle = transform.FindChild("Effect").GetComponent<ParticleSystem>();
      Particle.Stop();
    }

    public void Play()
    {
      StartCoroutine(PlayEffect());
    }

    IEnumerator PlayEffect()
    {
      Particle.Play();

      // WaitWhile checks isPlaying once per frame.
      yield return new WaitWhile(() => Particle.isPlaying);

      Destroy(gameObject);
    }
  }
}
