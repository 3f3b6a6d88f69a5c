/*
 * Plays a seal effect: two chain images fade in while shrinking from an enlarged scale, the right
 * one after a delay, then both fade out together, after which the caller's callback runs and the
 * object destroys itself. The two public start methods differ only in the chain size they apply
 * before sharing PlayLeftChain, PlayRightChain and the same completion chain. MoveTo tweens on
 * this object that carry no position serve only as timers, calling OnCompleteFadeIn and then
 * OnCompleteFadeOut by name. With the default settings the whole effect lasts 1.6 seconds.
 */
using UnityEngine;
using StansAssets.Animation;
using System;
using UnityEngine.UI;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class EffectFadeChain : MonoBehaviour
    {
        [SerializeField] private Image imageChainLeft = null;
        [SerializeField] private Image imageChainRight = null;
        /// <summary>
        /// Set by either start method and run once in OnCompleteFadeOut; a second start call before
        /// that replaces the first callback.
        /// </summary>
        private Action callback = null;

        [SerializeField] [Header("アニメーションフェードイン時間")]
        private float animationFadeInTime = 0.5f;
        [SerializeField] [Header("左右の鎖の時間差")]
        private float animationChainDelayTime = 0.3f;
        [SerializeField] [Header("アニメーションフェードアウト時間")]
        private float animationFadeOutTime = 0.5f;
        [Header("アニメーションフェードアウト時の待機時間")]
        [SerializeField] private float animationFadeOutDelayTime = 0.3f;
        [Header("鎖の初期サイズ倍率")]
        [SerializeField] private float initChainSize = 1.5f;
        [SerializeField] [Header("敵の鎖サイズ")]
        private Vector2 enemyChainSize = new Vector2(192f, 192f);
        [SerializeField] [Header("味方の鎖サイズ")]
        private Vector2 charaChainSize = new Vector2(192f, 192f);

        private Color transparentColor = new Color(1f, 1f, 1f, 0f);
        private Color defaultColor = new Color(1f, 1f, 1f, 1f);

        // Use this for initialization
        void Awake()
        {
            this.imageChainLeft.color = this.transparentColor;
            this.imageChainLeft.gameObject.SetActive(false);
            this.imageChainRight.color = this.transparentColor;
            this.imageChainRight.gameObject.SetActive(false);
            this.gameObject.SetActive(false);
        }

        void Start()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// Sets both chains to the enemy size, starts both fade-ins and arms a timer that calls
        /// OnCompleteFadeIn once both chains are fully shown.
        /// </summary>
        public void StartEffectSealEnemy(Action callback = null)
        {
            this.imageChainLeft.gameObject.GetComponent<RectTransform>().sizeDelta = this.enemyChainSize;
            this.imageChainRight.gameObject.GetComponent<RectTransform>().sizeDelta = this.enemyChainSize;
            this.callback = callback;
            this.gameObject.SetActive(true);
            this.PlayLeftChain();
            this.PlayRightChain();
            // The timer length is the fade time plus the right chain's delay, so it ends as the
            // later chain finishes: 0.5 + 0.3 = 0.8 s by default.
            iTween.MoveTo(this.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime + this.animationChainDelayTime,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));
        }

        /// <summary>
        /// Same sequence as StartEffectSealEnemy, differing only in using charaChainSize for both
        /// chains.
        /// </summary>
        public void StartEffectSealChara(Action callback = null)
        {
            this.imageChainLeft.gameObject.GetComponent<RectTransform>().sizeDelta = this.charaChainSize;
            this.imageChainRight.gameObject.GetComponent<RectTransform>().sizeDelta = this.charaChainSize;
            this.callback = callback;
            this.gameObject.SetActive(true);
            this.PlayLeftChain();
            this.PlayRightChain();
            iTween.MoveTo(this.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime + this.animationChainDelayTime,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));
        }

        private void PlayLeftChain()
        {
            this.imageChainLeft.gameObject.SetActive(true);
            iTween.ValueTo(this.imageChainLeft.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, 1f,
                Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)((newValue) => this.OnUpdateAlpha(this.imageChainLeft, (float)(newValue))),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject));
            // Runs alongside the fade-in over the same time, so each chain settles to its normal
            // scale as it reaches full opacity.
            iTween.ScaleFrom(this.imageChainLeft.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, this.initChainSize,
                Constants.ITWEEN_PARAM_Y, this.initChainSize,
                Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime));
        }

        private void PlayRightChain()
        {
            this.imageChainRight.gameObject.SetActive(true);
            // Same fade as the left chain but delayed by animationChainDelayTime, so the right
            // chain appears 0.3 s later by default.
            iTween.ValueTo(this.imageChainRight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 0f,
                Constants.ITWEEN_PARAM_TO, 1f,
                Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime,
                Constants.ITWEEN_PARAM_DELAY, this.animationChainDelayTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)((newValue) => this.OnUpdateAlpha(this.imageChainRight, (float)(newValue))),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject));
            iTween.ScaleFrom(this.imageChainRight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_X, this.initChainSize,
                Constants.ITWEEN_PARAM_Y, this.initChainSize,
                Constants.ITWEEN_PARAM_TIME, this.animationFadeInTime,
                Constants.ITWEEN_PARAM_DELAY, this.animationChainDelayTime));
        }

        /// <summary>
        /// Replaces the whole color, so the image's RGB becomes white and only the alpha follows
        /// the tween.
        /// </summary>
        public void OnUpdateAlpha(Image image, float value)
        {
            image.color = new Color(1f, 1f, 1f, value);
        }

        /// <summary>
        /// After a 0.3 s hold, both chains fade out together over 0.5 s, and a timer with the same
        /// delay and length ends with them.
        /// </summary>
        public void OnCompleteFadeIn()
        {
            // 左フェードアウト
            iTween.ValueTo(this.imageChainLeft.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 1f,
                Constants.ITWEEN_PARAM_TO, 0f,
                Constants.ITWEEN_PARAM_TIME, this.animationFadeOutTime,
                Constants.ITWEEN_PARAM_DELAY, this.animationFadeOutDelayTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)((newValue) => this.OnUpdateAlpha(this.imageChainLeft, (float)(newValue))),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject));

            // 右フェードアウト
            iTween.ValueTo(this.imageChainRight.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_FROM, 1f,
                Constants.ITWEEN_PARAM_TO, 0f,
                Constants.ITWEEN_PARAM_TIME, this.animationFadeOutTime,
                Constants.ITWEEN_PARAM_DELAY, this.animationFadeOutDelayTime,
                Constants.ITWEEN_PARAM_ON_UPDATE, (Action<object>)((newValue) => this.OnUpdateAlpha(this.imageChainRight, (float)(newValue))),
                Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject));

            // Delay and time match the fade-outs, so OnCompleteFadeOut fires once both chains are
            // fully transparent, 0.8 s later by default.
            iTween.MoveTo(this.gameObject, iTween.Hash(
                Constants.ITWEEN_PARAM_TIME, this.animationFadeOutTime,
                Constants.ITWEEN_PARAM_DELAY, this.animationFadeOutDelayTime,
                Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOut",
                Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject));
        }

        /// <summary>
        /// The callback runs before the object is destroyed, so the caller is notified while this
        /// effect still exists.
        /// </summary>
        public void OnCompleteFadeOut()
        {
            if (this.callback != null)
            {
                this.callback();
            }
            Destroy(this.gameObject);
        }
    }
}
