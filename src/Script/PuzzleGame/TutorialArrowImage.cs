/*
 * Positions and animates a tutorial arrow. SetArrowPos moves the object and rotates its child
 * Arrow image, and SetArrowVisible turns floating on or off. While floating, Update starts an
 * endless up-and-down tween loop whenever no iTween component is present.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class TutorialArrowImage : MonoBehaviour
	{
		//矢印アニメ
		Animator Anim;
		//矢印画像
		Image imageArrow;
		//矢印RectTransform
		RectTransform rectImageArrow;
		//矢印AnchoredPosition
		Vector3 arrowAnchoredPos;
		//矢印浮遊中
		bool isFloating;
		//矢印浮遊Y軸移動距離
		float animationMoveY = 8f;
		//矢印浮遊アニメ時間
		float animationTime = 1f;

		/// <summary>
		/// Caches the Animator and Image of the child named Arrow and this RectTransform, then
		/// freezes the animator, centers the object and leaves it inactive.
		/// </summary>
		void Awake()
		{
			gameObject.SetActive(true);
			Anim = transform.FindChild("Arrow").GetComponent<Animator>();
			Anim.speed = 0f;
			imageArrow = transform.FindChild("Arrow").GetComponent<Image>();
			rectImageArrow = transform.GetComponent<RectTransform>();

			//位置を中央に戻しておく
			rectImageArrow.anchoredPosition3D = Vector3.zero;
			//AnchoredPositionの初期化
			arrowAnchoredPos = Vector3.zero;
			gameObject.SetActive(false);
		}

		void Start()
		{
		
		}

		void Update()
		{
			// Restarts the float loop whenever floating is wanted and no iTween is on this object,
			// for example after SetArrowVisible(true).
			if(isFloating && gameObject.GetComponent<iTween>() == null){
				InitFloating();
			}
		}

		//矢印浮遊開始メソッド
		private void InitFloating()
		{
			GFTLog.D("InitFloating", true);
			bool isEndUp = true;
			float animationMoveYTemp = animationMoveY;
			// An arrow rotated to 90 degrees moves down on its first leg instead of up.
			if(rectImageArrow.eulerAngles.z == 90f){
				isEndUp = false;
				animationMoveYTemp = animationMoveYTemp * -1f;
			}
			//UI用のiTween拡張メソッド
			//上向きか下向きに、ループしながら動かす
			rectImageArrow.MoveTo(new Vector2(arrowAnchoredPos.x, arrowAnchoredPos.y + animationMoveYTemp), animationTime, 0f, iTween.EaseType.linear,
				                      () => {
					ContinueFloating(isEndUp);
				});
		}

		/// <summary>
		/// Each leg flips direction. With the default 8, true moves to anchor y - 8 and false moves
		/// to anchor y + 8, so after the first leg the arrow swings 16 units every animationTime.
		/// </summary>
		private void ContinueFloating(bool isEndUp = true)
		{
			GFTLog.D("ContinueFloating(" + isEndUp + ")", true);
			if(!isFloating){
				return;
			}

			float animationMoveYTemp = animationMoveY;
			if(isEndUp){
				animationMoveYTemp = animationMoveYTemp * -1f;
			}
			//UI用のiTween拡張メソッド
			//上向きか下向きに、ループしながら動かす
			rectImageArrow.MoveTo(new Vector2(arrowAnchoredPos.x, arrowAnchoredPos.y + animationMoveYTemp), animationTime, 0f, iTween.EaseType.linear, () => {
				ContinueFloating(!isEndUp);
			});
		}

		public void SetArrowPos(Vector3 pos, bool isShow = true)
		{
			rectImageArrow.anchoredPosition3D = new Vector3(pos.x, pos.y, 0f);
			arrowAnchoredPos = rectImageArrow.anchoredPosition3D;
			rectImageArrow.eulerAngles = Vector3.zero;
			imageArrow.transform.eulerAngles = new Vector3(0f, 0f, pos.z);

			if(isShow){
				gameObject.SetActive(true);
				// Negative angles are mapped into 0 to 360 before they go to the animator, so -90
				// becomes 270.
				Anim.SetInteger("Angle", Mathf.CeilToInt(pos.z < 0 ? 360f + pos.z : pos.z));
				Anim.speed = 1f;
				Anim.Play("Idle", 0, 0);
			}
		}

		public void SetArrowVisible(bool isVisible){
			if(isVisible){
				isFloating = true;
			}else{
				isFloating = false;
				//iTweenストップ
				if(gameObject.GetComponent<iTween>() != null){
					iTween.Stop(gameObject);
				}
			}
			// Setting isFloating to false makes ContinueFloating return at its next call, and the
			// iTween stop above ends the current leg.
			gameObject.SetActive(isVisible);
		}
	}
}
