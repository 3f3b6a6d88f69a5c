/*
 * Shows each tutorial type once per device. IsFinish reads a PlayerPrefs flag keyed by the prefix
 * plus the type number, e.g. multi_play_tutorial_1 for TUTORIAL02. Play shows that type's object,
 * or goes straight to Finish if the flag is set. OnClickClose hides the object, saves the flag and
 * calls Finish, which hides the whole object unless the callback returns true. The callback must
 * not be null, and tutorialObjects needs one entry per type in enum order.
 */
using System;
using UnityEngine;

namespace Dorroto.PriveFenClient.Modal.Tutorial
{
    /// <summary>
    /// マルチプレイ(ボス戦)中のチュートリアル. 種類ごとに一度だけ表示する
    /// </summary>
    public class MultiPlayTutorial : MonoBehaviour
    {
        public enum TutorialType
        {
            TUTORIAL01,
            TUTORIAL02,
            TUTORIAL03,
        }

        private const string TUTORIAL_KEY = "multi_play_tutorial_";

        // 種類ごとの表示
        [SerializeField]
        private GameObject[] tutorialObjects;

        private TutorialType nowType;

        // 閉じた時に呼ぶ. trueを返した時は続けて次のチュートリアルを表示しているので閉じない
        private Func<bool> finishCallback;

        public bool IsFinish(TutorialType type)
        {
            return PlayerPrefs.GetInt(TUTORIAL_KEY + (int)type, 0) > 0;
        }

        public void Play(TutorialType type, Func<bool> callback)
        {
            nowType = type;
            finishCallback = callback;
            if (IsFinish(type)) {
                Finish();
                return;
            }
            gameObject.SetActive(true);
            tutorialObjects[(int)type].SetActive(true);
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        public void OnClickClose()
        {
            tutorialObjects[(int)nowType].SetActive(false);
            PlayerPrefs.SetInt(TUTORIAL_KEY + (int)nowType, 1);
            PlayerPrefs.Save();
            Finish();
        }

        private void Finish()
        {
            if (!finishCallback()) {
                gameObject.SetActive(false);
            }
        }
    }
}
