/*
 * Flies a coin effect from this object's starting position to a point beside a target, then
 * reports back to the Enemy. PlayAnime builds a curved path with MoveCalc, shows and plays the
 * particle, and starts a delayed iTween move. When the move completes, iTween calls OnCompleteMove
 * by name with the enemy. That callback returns the object to its start, hides the particle and
 * calls the enemy's OnCompleteDropAnime.
 */
using StansAssets.Animation;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// コイン ドロップ.
    /// </summary>
    public class DropGold : MonoBehaviour
    {
        /// <summary>
        /// コインエフェクト.
        /// </summary>
        [SerializeField]
        private ParticleSystem dropGoldParticle;

        /// <summary>
        /// アニメーションの始点座標
        /// </summary>
        private Vector3 defaultPos = new Vector3();

        // Start is called before the first frame update
        void Start()
        {
            // 始点Noteの位置を取得する
            this.defaultPos = this.gameObject.transform.position;
            this.gameObject.transform.position = this.defaultPos;

            // The particle stays hidden and stopped until a drop starts; PlayAnime uses its
            // playing state as the busy check.
            this.dropGoldParticle.gameObject.SetActive(false);
            if (this.dropGoldParticle.isPlaying)
            {
                this.dropGoldParticle.Stop();
            }
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// アニメーション再生
        /// </summary>
        /// <param name="enemy"></param>
        public void PlayAnime(Enemy enemy, GameObject targetObj = null)
        {
            // A drop already in flight, or a missing target, ends the call with nothing started,
            // and the enemy is then not notified.
            if (this.dropGoldParticle.isPlaying)
            {
                return;
            }
            if (targetObj == null)
            {
                // ターゲットなし
                return;
            }

            // ドロップ先Note 座標を取得
            var notePos = new Vector3(targetObj.transform.position.x - 2f, targetObj.transform.position.y - 0.2f, targetObj.transform.position.z);

            // 始点から終点への移動経路を算出
            var movePath = MoveCalc.GetCurvePath(this.gameObject.transform.position, notePos);

            // The path ends 2 units left of and 0.2 below the target. The particle plays at once,
            // while the move waits 1.5 seconds and then takes 2 seconds along the path.
            this.dropGoldParticle.gameObject.SetActive(true);
            this.dropGoldParticle.Play();

            // コイン ドロップ アニメーション
            iTween.MoveTo(
                this.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_PATH, movePath,
                    Constants.ITWEEN_PARAM_DELAY, 1.5f,
                    Constants.ITWEEN_PARAM_TIME, 2f,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteMove",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, enemy,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
            );
        }

        /// <summary>
        /// コイン ドロップ アニメーション完了コールバック
        /// </summary>
        public void OnCompleteMove(Enemy enemy)
        {
            // Moving back to the position saved in Start makes the next drop begin from the same
            // place.
            this.gameObject.transform.position = this.defaultPos;

            this.dropGoldParticle.gameObject.SetActive(false);
            if (this.dropGoldParticle.isPlaying)
            {
                this.dropGoldParticle.Stop();
            }

            enemy.OnCompleteDropAnime();
        }
    }
}
