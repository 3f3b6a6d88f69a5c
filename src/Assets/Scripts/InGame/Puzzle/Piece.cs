/*
 * A puzzle piece on the board. Its sprite comes from the pieces array at colorIndex, and two child
 * objects named "Freeze" and "Light" supply the frozen and selected overlays. Dimming is shown
 * through the main renderer's color, and IsActive reads that color back. A color change either
 * swaps the sprite directly or plays a shrink-and-grow animation using a temporary clone of the
 * piece that still shows the old color. Grid position, bomb damage and the delete and freeze flags
 * are stored here for other code to read and set.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class Piece : MonoBehaviour
	{
		[SerializeField]
		private GameObject effectConvertObj;	// パズルパーツ変化のエフェクト
		[SerializeField]
		private Sprite[] pieces;				// パズルパーツのSprite

		private int colorCount;					// 色の数

		private GameObject freezeObj;
		private GameObject lightObj;			// 選択時に光るオブジェクト
		private SpriteRenderer sRenderer;		// SpriteRendererのComponent
		private SpriteRenderer freezeRenderer;	// FreezeRendererのComponent
		private SpriteRenderer lightRenderer;	// LightRendererのComponent

		//各パズルパーツの色情報
		private Color defaultColor = new Color(1.0f, 1.0f, 1.0f);		// 減衰なし
		private Color disableColor = new Color(0.5f, 0.5f, 0.5f);		// 使用不可色
		private Color translucentColor = new Color(1.0f, 1.0f, 1.0f, 0.5f);		// 半透明
		/// <summary>
		/// Captured when a color animation starts and restored by the second tween.
		/// </summary>
		private Vector3 defaultScale;			// 通常時の大きさ
		/// <summary>
		/// Target color for the animated change; stays -1 until ChangeColor is called with
		/// animation.
		/// </summary>
		private int nextColor = -1;

		public struct PlaceIndex {	// 座標番号
			public int x;
			public int y;
			
			public PlaceIndex (int x, int y) {
				this.x = x;
				this.y = y;
			}
		}

		public PlaceIndex place { get; set; }	// ピースの座標
		public int colorIndex { get; set; }		// pieces配列の要素番号
		public int deleteIndex { get; set; }	// リストから外す際のインデックス番号
		public int bombDamage { get; set; }		// ボムの時の周囲へのダメージ
		public bool isDelete { get; set; }		// 後から消えるか
		public bool isFreeze { get; set; }		// 凍結しているか

		// Use this for initialization
		void Awake ()
		{
			// Both child objects must exist, since their components are read right away; both
			// overlays start hidden.
			freezeObj = gameObject.transform.FindChild ("Freeze").gameObject;
			freezeRenderer = freezeObj.GetComponent<SpriteRenderer> ();
			lightObj = gameObject.transform.FindChild ("Light").gameObject;
			lightRenderer = lightObj.GetComponent<SpriteRenderer> ();
			sRenderer = gameObject.GetComponent<SpriteRenderer> ();
			colorCount = pieces.Length;
			bombDamage = 0;
			isDelete = false;
			isFreeze = false;
			freezeRenderer.enabled = false;
			lightRenderer.enabled = false;
		}

		void Start ()
		{
			// Start runs later than Awake, so a colorIndex set right after instantiation is the
			// one shown here.
			sRenderer.sprite = pieces [colorIndex];
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Restores the sprite from colorIndex whenever it has been cleared.
			if (sRenderer.sprite == null) {
				sRenderer.sprite = pieces [colorIndex];
			}
		}

		void OnDestroy ()
		{

		}

		// 引数に与えられたピースの情報をコピーして、自分に設定
		// 主に、スキルでパズルを生成して、埋める時に使う
		public void ReSetPiece (Piece piece) {
			// Copies color index, bomb damage, position and freeze state, then hides the light and
			// dims the piece; the sprite itself is not reassigned here.
			colorIndex = piece.colorIndex;
			bombDamage = piece.bombDamage;
			place = new PlaceIndex (piece.place.x, piece.place.y);
			isFreeze = piece.isFreeze;
			freezeRenderer.enabled = isFreeze;
			lightRenderer.enabled = false;
			ChangeEnable (false);
		}

		// ピースを選択状態にして、光らせる
		public void ChangeSelect (bool isSelect)
		{
			if (isSelect) {
				if (lightRenderer.enabled) {
					return;
				}
				lightRenderer.enabled = true;
			} else {
				if (!lightRenderer.enabled) {
					return;
				}
				lightRenderer.enabled = false;
			}
		}

		// ピースの色を減衰する
		public void ChangeEnable (bool isEnable)
		{
			// The selection light goes off whichever way the state changes.
			lightRenderer.enabled = false;
			if (isEnable) {
				if (sRenderer.color == defaultColor) {
					return;
				}
				sRenderer.color = defaultColor;
			} else {
				if (sRenderer.color == disableColor) {
					return;
				}
				sRenderer.color = disableColor;
			}
		}

		// ピースが使用可能な色かどうかチェックする。
		public bool IsActive () {
			// Any color other than the dimmed gray counts as active, including the translucent
			// color.
			return sRenderer.color != disableColor;
		}

		// ピースを半透明にする
		public void Translucent () {
			sRenderer.color = translucentColor;
		}

		// ソーティングオーダーの設定
		public void SetSortingOrder (int order) {
			// The light draws one step above the piece and the freeze overlay one above that; for
			// example, order 10 gives 11 and 12.
			sRenderer.sortingOrder = order;
			lightRenderer.sortingOrder = order + 1;
			freezeRenderer.sortingOrder = order + 2;
		}

		// スキル使用による色変化
		public void ChangeRenderer (int colorIndex) {
			// Rejects indices outside the sprite array. A valid change also clears any dimming.
			if (colorIndex < 0 || colorIndex >= pieces.Length) {
				GFTLog.E ("Can not convert piece!");
				return;
			}
			this.colorIndex = colorIndex;
			sRenderer.sprite = pieces [colorIndex];		// 色を変更
			sRenderer.color = defaultColor;				// 減衰させないように色を戻す
		}
		public void ChangeRenderer (PieceColor pieceColor) {
			// NONE and FREEZE cannot be shown as a piece. Any other value is cast to an index and
			// checked by the int overload.
			if (pieceColor == PieceColor.NONE || pieceColor == PieceColor.FREEZE) {
				GFTLog.E ("Can not convert piece!");
				return;
			}
			ChangeRenderer ((int)pieceColor);
		}

		// 色変化のエフェクト再生
		public void PlayConvertPieceAnimation(PieceColor convertColor, System.Action callback = null) {
			GameObject convertEffect = Instantiate(effectConvertObj) as GameObject;
			convertEffect.transform.SetParent (gameObject.transform);
			convertEffect.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
			// The effect receives the old colorIndex, so it must be read before ChangeColor below
			// overwrites it. The callback goes to the effect, not to the tween.
			convertEffect.GetComponent<EffectConvert> ().PlayAnime (colorIndex, (int)convertColor, callback);
			ChangeColor ((int)convertColor, true, null);
		}

		// ピースの色変化
		public void ChangeColor (int colorIndex, bool isAnimation = false, BasePuzzleController ctrl = null) {
			if (isAnimation) {
				nextColor = colorIndex;
				ChangeColorAnimation ();
			} else {
				ChangeRenderer (colorIndex);
			}

			// With a controller, its DoneSkill is called and the color reset is skipped. Without
			// one, the piece returns to full color and is unlit.
			if(ctrl != null) {
				ctrl.DoneSkill ();
			}else{
				sRenderer.color = defaultColor;		// 減衰させないように色を戻す
				lightRenderer.enabled = false;
			}
		}
		public void ChangeColorAnimation () {
			GameObject coverPiece = Instantiate (gameObject) as GameObject;			// ピースの複製オブジェクト
			coverPiece.name = "coverPiece";
			// The clone keeps showing the current color while the original is hidden at zero scale
			// and switched to nextColor.
			coverPiece.GetComponent<Piece> ().ChangeColor (colorIndex);
			defaultScale = new Vector3 (gameObject.transform.localScale.x, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
			gameObject.transform.localScale = Vector3.zero;
			ChangeRenderer (nextColor);
			// The clone shrinks to 0.1 over one second, then OnCompleteBefore runs on this piece
			// with the clone as its argument.
			StansAssets.Animation.iTween.ScaleTo (coverPiece, StansAssets.Animation.iTween.Hash (Constants.ITWEEN_PARAM_SCALE, new Vector3 (0.1f, 0.1f, 0.1f), Constants.ITWEEN_PARAM_TIME, 1.0f, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteBefore", Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, coverPiece, Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}

		// ピースの色変化アニメーション
		public void OnCompleteBefore (GameObject coverPiece) {
			Destroy (coverPiece);
			// The clone is destroyed and this piece grows back over one second to the scale saved
			// in ChangeColorAnimation.
			StansAssets.Animation.iTween.ScaleTo (gameObject, StansAssets.Animation.iTween.Hash (Constants.ITWEEN_PARAM_SCALE, defaultScale, Constants.ITWEEN_PARAM_TIME, 1.0f, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteAfter", Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));
		}
		public void OnCompleteAfter () {

		}

		// ピースを凍らせる
		public void Freeze () {
			if (isFreeze) {
				return;
			}
			isFreeze = true;
			freezeRenderer.enabled = isFreeze;
		}

		// 時間経過で凍結解除
		public void UnFreeze () {
			if (!isFreeze) {
				return;
			}
			isFreeze = false;
			freezeRenderer.enabled = isFreeze;
		}

		// スキルを使用した際の解除
		public void UnFreeze (GameObject vanishObj) {
			// The vanish animation plays even when the piece was not frozen; only the freeze reset
			// is skipped then.
			vanishObj.GetComponent<BreakPiece>().PlayAnime (9);
			if (!isFreeze) {
				return;
			}
			isFreeze = false;
			freezeRenderer.enabled = isFreeze;
		}
	}
}
