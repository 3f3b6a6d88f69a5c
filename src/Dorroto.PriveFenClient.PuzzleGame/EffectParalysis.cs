/*
 * Plays a lightning particle burst on either the enemy or the chara side and destroys the object
 * once it has stopped. A Play method stores the optional callback, starts one particle system,
 * sets its played flag and asks CoroutineCommon.CallWaitForSeconds to stop the particles after
 * animationTime. Update checks each frame; once a played flag is set and that system reports
 * stopped, it runs the callback and destroys the object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using StansAssets.Animation;
using Dorroto.PriveFenClient;
using Dorroto.PriveFenClient.PuzzleGame;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class EffectParalysis : MonoBehaviour
    {
        [SerializeField]
        ParticleSystem particleEnemyLightning;

        [SerializeField]
        ParticleSystem particleCharaLightning;

        /// <summary>
        /// Seconds passed to CoroutineCommon.CallWaitForSeconds before the lightning particles are
        /// told to stop.
        /// </summary>
        [SerializeField]
        float animationTime = 1.0f;

        /// <summary>
        /// Set by the matching Play method so Update only reacts to a system that was started, not
        /// one that Awake stopped.
        /// </summary>
        private bool isEnemyPlayed;
        private bool isCharaPlayed;

        Action callback;

        Dictionary<int, float> initXDictionary = new Dictionary<int, float>()
        {
            {1, 1.0f}, {2, 2.0f}, {4, 3.0f}
        };

        // Use this for initialization
        void Awake()
        {
            // Stops lightning that began on its own, so only a Play method starts it.
            if (particleEnemyLightning.isPlaying)
            {
                particleEnemyLightning.Stop();
            }

            if (particleCharaLightning.isPlaying)
            {
                particleCharaLightning.Stop();
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Polled each frame: once the started system is stopped, the callback runs and then
            // the object is destroyed.
            if (isEnemyPlayed && particleEnemyLightning.isStopped)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(gameObject);
            }

            if (isCharaPlayed && particleCharaLightning.isStopped)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(gameObject);
            }
        }

        public void PlayEnemyParalysisAnimation(int enemySize, Action callback = null)
        {
            this.callback = callback;
            particleEnemyLightning.Play();

            isEnemyPlayed = true;

            // After animationTime the delegate stops the enemy lightning, and Update then sees the
            // stopped state and finishes the effect.
            CoroutineCommon.CallWaitForSeconds(animationTime, () =>
            {
                particleEnemyLightning.Stop();
            });
        }

        /// <summary>
        /// Same flow as the enemy version for the chara side: play, mark as played and stop after
        /// animationTime.
        /// </summary>
        public void PlayCharaParalysisAnimation(Action callback = null)
        {
            this.callback = callback;
            particleCharaLightning.Play();
            isCharaPlayed = true;

            CoroutineCommon.CallWaitForSeconds(animationTime, () =>
            {
                particleCharaLightning.Stop();
            });
        }
    }
}
