/*
 * Flies an item drop effect from this object's starting position to a point beside a target.
 * PlayAnime plays the drop sound, builds a curved path with MoveCalc, shows and plays the
 * particle, and starts a delayed iTween move. When the move completes, iTween calls OnCompleteMove
 * by name, which returns the object to where Start found it and hides the particle.
 */
using StansAssets.Animation;
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// アイテム ドロップ.
    /// </summary>
    public class DropItem : MonoBehaviour
    {
        /// <summary>
        /// アイテムエフェクト
        /// </summary>
        [SerializeField]
        private ParticleSystem dropItemParticle;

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

            // The particle stays hidden and stopped until a drop starts, because PlayAnime treats
            // a playing particle as a drop in progress.
            this.dropItemParticle.gameObject.SetActive(false);
            if (this.dropItemParticle.isPlaying)
            {
                this.dropItemParticle.Stop();
            }
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// アニメーション
        /// </summary>
        /// <param name="enemy">倒したEnemy</param>
        /// <param name="targetObj">ターゲットオブジェクト</param>
        /// <param name="dropData">ドロップデータ</param>
        public void PlayAnime(Enemy enemy, GameObject targetObj = null, DropBonusData dropData = null)
        {
            // アニメーション中は処理を終了
            if (this.dropItemParticle.isPlaying)
            {
                // Returning here also skips the sound, so overlapping drop requests make no extra
                // sound.
                return;
            }

            // ターゲットなしは終了
            if (targetObj == null)
            {
                // A null target, the default, ends the call before any sound or movement.
                return;
            }

            // ドロップ効果音
            SoundManager.PlaySE(SeNum.BATTLE_DROP_ITEM);

            // ドロップ先Note 座標を取得
            var notePos = new Vector3(targetObj.transform.position.x - 1f, targetObj.transform.position.y - 0.2f, targetObj.transform.position.z);

            // 始点から終点への移動経路を算出
            var movePath = MoveCalc.GetCurvePath(this.gameObject.transform.position, notePos);

            // The path ends 1 unit left of and 0.2 below the target. The particle plays at once,
            // while the move waits 0.5 seconds and then takes 2 seconds.
            this.dropItemParticle.gameObject.SetActive(true);
            this.dropItemParticle.Play();

            // ドロップ アニメーション
            iTween.MoveTo(
                this.gameObject,
                iTween.Hash(
                    Constants.ITWEEN_PARAM_PATH, movePath,
                    Constants.ITWEEN_PARAM_DELAY, 0.5f,
                    Constants.ITWEEN_PARAM_TIME, 2f,
                    Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteMove",
                    Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, enemy,
                    Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
                )
            );
        }

        /// <summary>
        /// ドロップ アニメーション完了コールバック
        /// </summary>
        public void OnCompleteMove(Enemy enemy)
        {
            // Restoring the saved start position makes each later drop begin from the same place.
            this.gameObject.transform.position = this.defaultPos;

            this.dropItemParticle.gameObject.SetActive(false);
            if (this.dropItemParticle.isPlaying)
            {
                this.dropItemParticle.Stop();
            }
        }
    }
}
