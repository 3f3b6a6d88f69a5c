/*
 * Plays a poison bubble particle effect for an enemy of a given size or for the chara side, then
 * destroys its object once the chosen particle system stops. PlayEnemyPoisonAnimation moves the
 * object to a height looked up by enemy size and starts the small, medium or large system.
 * PlayCharaPoisonAnimation starts the chara system. Each Play call stores the optional callback
 * and sets a played flag, and Update polls each frame for that system to stop before running the
 * callback and destroying the object. Nothing here calls Stop after a Play call, so the end
 * depends on the particle system stopping by itself.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class EffectPoison : MonoBehaviour
    {
        /// <summary>
        /// One system per enemy size; enemySize 1, 2 and 4 select small, medium and large.
        /// </summary>
        [SerializeField]
        ParticleSystem particleSmallEnemyBobble;

        [SerializeField]
        ParticleSystem particleMediumEnemyBobble;

        [SerializeField]
        ParticleSystem particleLargeEnemyBobble;

        [SerializeField]
        ParticleSystem particleCharaBobble;

        /// <summary>
        /// Each flag marks which system was started, so Update only waits on that one.
        /// </summary>
        private bool isSEnemyPlayed;
        private bool isMEnemyPlayed;
        private bool isLEnemyPlayed;
        private bool isCharaPlayed;

        Action callback;

        /// <summary>
        /// Maps enemySize to the anchored y of the effect; for example, size 2 puts it at -100 and
        /// size 4 at -200. A size with no entry makes the lookup throw KeyNotFoundException.
        /// </summary>
        Dictionary<int, float> initYDictionary = new Dictionary<int, float>()
        {
            {1, -50.0f}, {2, -100.0f}, {4, -200.0f}
        };

        // Use this for initialization
        void Awake()
        {
            // Stops any bubbles that started on their own, so only a Play method starts them.
            if (particleSmallEnemyBobble.isPlaying)
            {
                particleSmallEnemyBobble.Stop();
            }
            if (particleMediumEnemyBobble.isPlaying)
            {
                particleMediumEnemyBobble.Stop();
            }
            if (particleLargeEnemyBobble.isPlaying)
            {
                particleLargeEnemyBobble.Stop();
            }

            if (particleCharaBobble.isPlaying)
            {
                particleCharaBobble.Stop();
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Polled each frame: the first started system found stopped runs the callback and
            // destroys the object.
            if (isSEnemyPlayed && particleSmallEnemyBobble.isStopped)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(gameObject);
            }

            if (isMEnemyPlayed && particleMediumEnemyBobble.isStopped)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(gameObject);
            }

            if (isLEnemyPlayed && particleLargeEnemyBobble.isStopped)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(gameObject);
            }

            if (isCharaPlayed && particleCharaBobble.isStopped)
            {
                if (callback != null)
                {
                    callback();
                }

                Destroy(gameObject);
            }
        }

        public void PlayEnemyPoisonAnimation(int enemySize, Action callback = null)
        {
            this.callback = callback;

            // Keeps the current x and z and only replaces y from initYDictionary; this lookup runs
            // before the switch, so the size must have a dictionary entry.
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(
                gameObject.GetComponent<RectTransform>().anchoredPosition3D.x,
                initYDictionary[enemySize],
                gameObject.GetComponent<RectTransform>().anchoredPosition3D.z);

            // Starts the system that matches the size and sets its flag; for example, enemySize 4
            // plays the large bubbles and sets isLEnemyPlayed.
            switch (enemySize)
            {
                case 1:
                    particleSmallEnemyBobble.Play();
                    isSEnemyPlayed = true;
                    break;

                case 2:
                    particleMediumEnemyBobble.Play();
                    isMEnemyPlayed = true;
                    break;

                case 4:
                    particleLargeEnemyBobble.Play();
                    isLEnemyPlayed = true;
                    break;

                default:
                    particleSmallEnemyBobble.Play();
                    isSEnemyPlayed = true;
                    break;
            }
        }

        /// <summary>
        /// Plays the chara bubbles at the object's current position, with no size-based offset.
        /// </summary>
        public void PlayCharaPoisonAnimation(Action callback = null)
        {
            this.callback = callback;
            particleCharaBobble.Play();

            isCharaPlayed = true;
        }
    }
}
