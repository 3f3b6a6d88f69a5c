/*
 * Plays an attack-down effect over a character or enemy image. A sword scales and fades in, splits
 * into a handle and a blade that fly to preset break positions, and then downward arrows and
 * vertical lines drop over the target while a tinted clone of its image covers it. One of the two
 * Play methods starts the chain, and iTween completion callbacks, found by method name on this
 * game object, carry it through OnCompleteFadeIn, OnCompleteBroken and the start and complete
 * handlers for each arrow and line. The shared effectCount tracks how many arrows and lines are
 * falling. When it returns to zero the sword fades out if it has not already, the callback runs,
 * and the cover image and this object are destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	/// <summary>
	/// 攻撃力ダウンエフェクト.
	/// </summary>
	public class EffectAttackDown : MonoBehaviour {
		[SerializeField]	private GameObject objArrow;							// 下向き矢印
		[SerializeField]	private GameObject objLine;								// オーラ縦線
		[SerializeField]	private GameObject objSowrd;							// 剣
		[SerializeField]	private Image imageHandle;								// 剣の柄部分
		[SerializeField]	private Image imageBlade;								// 剣の刃部分
		[SerializeField]	private GameObject objBrokenSowrd;						// 剣の折れた位置オブジェクト
		[SerializeField]	private GameObject objBrokenSowrdHandle;				// 剣の折れた位置オブジェクト（柄部分）
		[SerializeField]	private GameObject objBrokenSowrdBlade;					// 剣の折れた位置オブジェクト（刃部分）
		[Header ("割れ演出と矢印を同時に出すか")]
		[SerializeField]	private bool isSimultaneous;							// 割れ演出と矢印を同時に出すか
		[Header ("最後にフェードアウトさせるか")]
		[SerializeField]	private bool isFadeIsEnd;								// 割れ演出終了後にフェードアウトさせるか
		[SerializeField]	[Header ("敵の剣のサイズ倍率(未使用)")]
		private float enemySowrdScale = 1f;				// 敵の剣のサイズの倍率
		[SerializeField]	[Header ("味方の剣のサイズ倍率")]
		private float charaSowrdScale = 0.75f;				// 味方の剣のサイズの倍率
		[SerializeField]	[Header ("敵の剣の初期サイズ倍率(未使用)")]
		private float initEnemySowrdSize = 1.5f;			// 敵の剣の初期サイズの倍率
		[Header ("味方の剣の初期サイズ倍率")]
		[SerializeField]	private float initCharaSowrdSize = 1.5f;			// 味方の剣の初期サイズの倍率
		[Header ("剣のフェードイン時間")]
		[SerializeField]	private float animationSowrdFadeInTime = 1f;		// 剣のフェードアニメーション時間
		[SerializeField]	[Header ("剣の壊れるまでの待機時間")]
		private float animationSowrdWaitTime = 0.2f;		// 剣の壊れるまでの待機時間
		[SerializeField]	[Header ("剣の壊れる演出の時間")]
		private float animationSowrdBrokenTime = 0.5f;		// 剣の壊れるアニメーション時間
		[Header ("剣のフェードアウト時間")]
		[SerializeField]	private float animationSowrdFadeOutTime = 0.2f;	// 剣のフェードアウトアニメーション時間
		[Header ("出現させる矢印の数")]
		[SerializeField]	private int ArrowCount = 5;					// 矢印の生成数
		[Header ("出現させる棒の数")]
		[SerializeField]	private int LineCount = 10;						// 棒の生成数
		[Header ("下降アニメーション時間")]
		[SerializeField]	private float animationTime = 1f;				// アニメーション時間
		[Header ("味方側のY軸の初期値")]
		[SerializeField]	private float charaInitY = 50f;					// 味方側のY軸の初期値
		[SerializeField]	[Header ("敵側のY軸の初期値")]
		private float enemyInitY = 50f;					// 敵側のY軸の初期値
		[SerializeField]	[Header ("味方側のY軸の移動量")]
		private float charaMoveY = 1f;					// 味方側のY軸の移動量
		[Header ("敵側のY軸の移動量")]
		[SerializeField]	private float enemyMoveY = 1f;					// 敵側のY軸の移動量

		private Queue<GameObject> objQueue = new Queue<GameObject> ();
		private Image image;
		/// <summary>
		/// Key into the size tables below. The character path fixes it to 1, and any value other
		/// than 1, 2 or 4 makes those lookups throw KeyNotFoundException.
		/// </summary>
		private int enemySize;
		private System.Action callback;
		/// <summary>
		/// Clone of the target image, created in PlayArrowAnimation and destroyed in the final
		/// cleanup.
		/// </summary>
		private Image coverImage;
		/// <summary>
		/// Rebuilt on each PlayArrowAnimation call. It holds exactly ArrowCount offsets, so each
		/// arrow can take its own slot.
		/// </summary>
		private List<float> arrowDifXPointList = new List<float> ();						// 矢印が配置できるX座標リスト
		private Color coverColor = new Color(0, 0, 1, 0.5f);
		private Color translucentColor = new Color(1, 1, 1, 0.5f);
		private Color transparencyColor = new Color (1, 1, 1, 0);
		private Color defaultColor = new Color (1, 1, 1, 1);
		/// <summary>
		/// Height per size at which arrows start above the target. It replaces the serialized
		/// enemyInitY whenever arrows are played.
		/// </summary>
		private Dictionary<int, float> initYDictionary = new Dictionary<int, float> () {
			{ 1, 90 },
			{ 2, 150 },
			{ 4, 200 }
		};
		/// <summary>
		/// Distance per size that arrows drop below the target's world Y. It replaces the
		/// serialized enemyMoveY.
		/// </summary>
		private Dictionary<int, float> moveYDictionary = new Dictionary<int, float> () {
			{ 1, 0.8f },
			{ 2, 2f },
			{ 4, 3f }
		};
		/// <summary>
		/// Sword scale per size, which PlayEnemyAttackDown writes into enemySowrdScale.
		/// </summary>
		private Dictionary<int, float> sowrdScaleDictionary = new Dictionary<int, float> () {
			{ 1, 1f },
			{ 2, 1.25f },
			{ 4, 1.5f }
		};
		/// <summary>
		/// Scale per size that the enemy sword animates from during its fade-in.
		/// </summary>
		private Dictionary<int, float> sowrdSizeDictionary = new Dictionary<int, float> () {
			{ 1, 1.5f },
			{ 2, 2.5f },
			{ 4, 4.5f }
		};

		/// <summary>
		/// Number of arrows and lines whose drop tween has started but not yet completed. Cleanup
		/// runs when it falls back to zero.
		/// </summary>
		private int effectCount;

		void Awake ()
		{
			// Hide the templates and sword parts, and make the handle and blade fully transparent,
			// so nothing shows until a Play method activates them and fades them in.
			objArrow.SetActive (false);
			objLine.SetActive (false);
			objSowrd.SetActive (false);
			imageHandle.color = transparencyColor;
			imageHandle.gameObject.SetActive (false);
			imageBlade.color = transparencyColor;
			imageBlade.gameObject.SetActive (false);
			objBrokenSowrdHandle.SetActive(false);
			objBrokenSowrdBlade.SetActive(false);
		}
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		/// <summary>
		/// 敵の攻撃ダウンアニメーションを開始する
		/// </summary>
		public void PlayEnemyAttackDown (Image imageEnemy, int enemySize, System.Action callback)
		{
			this.image = imageEnemy;
			this.enemySize = enemySize;
			this.callback = callback;
			// Scale and start size come from the per-size tables, so a size other than 1, 2 or 4
			// throws here before anything is shown.
			this.enemySowrdScale = this.sowrdScaleDictionary [enemySize];
			this.initEnemySowrdSize = this.sowrdSizeDictionary [enemySize];
			this.objSowrd.transform.localScale = new Vector3 (this.enemySowrdScale, this.enemySowrdScale, this.enemySowrdScale);
			this.imageHandle.gameObject.SetActive (true);
			this.imageBlade.gameObject.SetActive (true);
			this.objSowrd.SetActive (true);
			// ScaleFrom snaps the sword to the start size and animates back to the scale just set.
			// Its completion calls OnCompleteFadeIn by that exact name.
			iTween.ScaleFrom (this.objSowrd, iTween.Hash (
				Constants.ITWEEN_PARAM_X, this.initEnemySowrdSize, 
				Constants.ITWEEN_PARAM_Y, this.initEnemySowrdSize, 
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeInTime,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				)
			);
			// Fades every Image under the sword together, over the same time as the scale tween.
			iTween.ValueTo (this.objSowrd, iTween.Hash (
				Constants.ITWEEN_PARAM_FROM, 0f,
				Constants.ITWEEN_PARAM_TO, 1f,
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeInTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object> ((newValue) => {
					OnUpdateAlpha (this.objSowrd, (float)newValue);
				}),
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				)
			);
		}

		/// <summary>
		/// 味方の攻撃ダウンアニメーションを開始する
		/// </summary>
		public void PlayCharaAttackDown (Image imageChara, System.Action callback)
		{
			this.image = imageChara;
			// Fixed to 1 so that the later arrow lookups in initYDictionary and moveYDictionary
			// use the smallest entry.
			this.enemySize = 1;
			this.callback = callback;
			this.objSowrd.transform.localScale = new Vector3 (this.charaSowrdScale, this.charaSowrdScale, this.charaSowrdScale);
			this.imageHandle.gameObject.SetActive (true);
			this.imageBlade.gameObject.SetActive (true);
			this.objSowrd.SetActive (true);
			iTween.ScaleFrom (this.objSowrd, iTween.Hash (
				Constants.ITWEEN_PARAM_X, this.initCharaSowrdSize, 
				Constants.ITWEEN_PARAM_Y, this.initCharaSowrdSize, 
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeInTime,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeIn",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				)
			);
			// Unlike the enemy path, the handle and blade fade as two separate images, each going
			// from alpha 0 to 1.
			iTween.ValueTo (this.imageHandle.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_FROM, 0f,
				Constants.ITWEEN_PARAM_TO, 1f,
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeInTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object> ((newValue) => {
					OnUpdateAlpha (this.imageHandle, (float)newValue);
				}),
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				)
			);
			iTween.ValueTo (this.imageBlade.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_FROM, 0f,
				Constants.ITWEEN_PARAM_TO, 1f,
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeInTime,
				Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object> ((newValue) => {
					OnUpdateAlpha (this.imageBlade, (float)newValue);
				}),
				Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
				)
			);
		}

		/// <summary>
		/// iTweenでUpdateした際のアルファ値を取得し、代入を行う（Image）
		/// </summary>
		/// <param name="value">Value.</param>
		public void OnUpdateAlpha (Image image, float value)
		{
			// The colour is forced to white with the given alpha, so any tint on the image is
			// replaced.
			image.color = new Color (1, 1, 1, value);
		}

		/// <summary>
		/// iTweenでUpdateした際のアルファ値を取得し、代入を行う（GameObject）
		/// </summary>
		/// <param name="value">Value.</param>
		public void OnUpdateAlpha (GameObject obj, float value)
		{
			// Applies the same white-with-alpha colour to every Image under obj.
			GameUtil.ChangeColorOfAllImage (obj, new Color (1, 1, 1, value));
		}
		
		public void OnCompleteFadeIn ()
		{
			// Copying the sword's scale onto the break-point parent makes the handle and blade
			// targets fit the current sword size before their world positions are read below.
			this.objBrokenSowrd.transform.localScale = new Vector3 (this.objSowrd.transform.localScale.x, this.objSowrd.transform.localScale.y, this.objSowrd.transform.localScale.z);
			// The handle and blade each move and rotate to their break targets after the wait
			// time. The targets are read once, here, in world space.
			iTween.MoveTo (this.imageHandle.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_X, this.objBrokenSowrdHandle.transform.position.x, 
				Constants.ITWEEN_PARAM_Y, this.objBrokenSowrdHandle.transform.position.y, 
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdBrokenTime,
				Constants.ITWEEN_PARAM_DELAY, this.animationSowrdWaitTime
				)
			);
			iTween.RotateTo(this.imageHandle.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_Z, this.objBrokenSowrdHandle.transform.rotation.eulerAngles.z,
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdBrokenTime,
				Constants.ITWEEN_PARAM_DELAY, this.animationSowrdWaitTime
				)
			);
			iTween.MoveTo (this.imageBlade.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_X, this.objBrokenSowrdBlade.transform.position.x, 
				Constants.ITWEEN_PARAM_Y, this.objBrokenSowrdBlade.transform.position.y, 
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdBrokenTime,
				Constants.ITWEEN_PARAM_DELAY, this.animationSowrdWaitTime
				)
			);
			iTween.RotateTo(this.imageBlade.gameObject, iTween.Hash(
				Constants.ITWEEN_PARAM_Z, this.objBrokenSowrdBlade.transform.rotation.eulerAngles.z,
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdBrokenTime,
				Constants.ITWEEN_PARAM_DELAY, this.animationSowrdWaitTime
				)
			);
			// A MoveTo with no destination works only as a timer. It completes after wait time
			// plus break time, just as the pieces arrive, and then calls OnCompleteBroken.
			iTween.MoveTo (this.gameObject, iTween.Hash (
				Constants.ITWEEN_PARAM_TIME, this.animationSowrdBrokenTime + this.animationSowrdWaitTime,
				Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteBroken",
				Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
				)
			);
					
			// In simultaneous mode the arrows and lines start as soon as the fade-in ends,
			// overlapping the break. Otherwise OnCompleteBroken starts them.
			if (this.isSimultaneous) {
				this.PlayArrowAnimation ();
				this.PlayLineAnimation ();
			}
		}

		public void OnCompleteBroken ()
		{
			// 割れ演出と矢印を同時に出さないなら、ここでエフェクトを開始する
			if (!this.isSimultaneous) {
				this.PlayArrowAnimation ();
				this.PlayLineAnimation ();
			}

			// フェードアウト
			if (!this.isFadeIsEnd) {
				iTween.ValueTo (this.objSowrd, iTween.Hash (
					Constants.ITWEEN_PARAM_FROM, 1f,
					Constants.ITWEEN_PARAM_TO, 0f,
					Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeOutTime,
					Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object> ((newValue) => {
						OnUpdateAlpha (this.objSowrd, (float)newValue);
					}),
					Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject
					)
				);
			}
		}

		/// <summary>
		/// 矢印エフェクトを再生する
		/// </summary>
		private void PlayArrowAnimation ()
		{
			// Start positions are set in the image's anchored space, while the drop targets use
			// the image's world Y.
			var basePosition = image.transform.position;
			var basePosition3D = image.GetComponent<RectTransform> ().anchoredPosition3D;
			var imageWidth = image.gameObject.GetComponent<RectTransform> ().sizeDelta.x;

			this.arrowDifXPointList = new List<float> ();
			// 左右に画像サイズ/2（1/2）まで分配して座標を決める
			for (int i = 0; i < Mathf.FloorToInt(ArrowCount/2f); i++) {
				float difMagnification = (0.5f * (i+1)) / Mathf.FloorToInt(ArrowCount/2f);
				this.arrowDifXPointList.Add (difMagnification * imageWidth);	// 配置できる座標を右側に格納
				this.arrowDifXPointList.Add (-difMagnification * imageWidth);	// 配置できる座標を左側に格納
			}
			if (ArrowCount % 2 == 1) {
				this.arrowDifXPointList.Add (0);							// 真ん中にも配置
			}

			// 攻撃力ダウンさせた際にキャラに色を被せる
			this.coverImage = Instantiate (image) as Image;
			this.coverImage.transform.SetParent (image.transform.parent);
			this.coverImage.transform.SetSiblingIndex (1);
			this.coverImage.gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (basePosition3D.x, basePosition3D.y, basePosition3D.z);
			this.coverImage.transform.localScale = Vector3.one;
			// 被さったキャラを青色でフィルターしてみる
			this.coverImage.color = this.coverColor;

			// These overwrite the serialized values on every run, so the inspector values for
			// enemy Y are not used on this path.
			this.enemyInitY = this.initYDictionary [this.enemySize];
			this.enemyMoveY = this.moveYDictionary [this.enemySize];
			GFTLog.D ("PlayArrowAnimation enemyInitY:" + this.enemyInitY + " enemyMoveY:" + this.enemyMoveY);
			List<float> posList = new List<float>();
			// Each arrow starts transparent and becomes visible in OnStartStatusDown when its
			// delayed tween begins.
			for (int i = 0; i < ArrowCount; i++) {
				GameObject obj = Instantiate(objArrow);
				obj.SetActive(true);
				obj.name = "objArrow";
				// 矢印にアルファ値を適宜設定
				obj.GetComponent<Image>().color = transparencyColor;

				obj.transform.SetParent (gameObject.transform);
				// 矢印が同じ座標にならないように格納された中からランダムで座標を取得する
				float difX = GetPosNonOverlap(posList);
				GFTLog.D ("difX:" + difX);
				posList.Add (difX);
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(basePosition3D.x + difX, basePosition3D.y + this.enemyInitY, basePosition3D.z);
				float randomSize = Random.Range (0.5f, 1f);
				obj.transform.localScale = new Vector3 (randomSize, randomSize, randomSize);

				// Stagger: with ArrowCount 5 and animationTime 1, arrows start at 0, 0.2, 0.4, 0.6
				// and 0.8 seconds. All of them begin before the first finishes at 1 second, which
				// keeps effectCount above zero until the last one lands.
				float waitTime = i * (animationTime / ArrowCount);

				// The object itself is passed as the start and complete parameter, so the handlers
				// style and destroy this particular arrow.
				iTween.MoveTo(obj, iTween.Hash(
					Constants.ITWEEN_PARAM_Y, basePosition.y - this.enemyMoveY, 
					Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear, 
					Constants.ITWEEN_PARAM_TIME, animationTime, 
					Constants.ITWEEN_PARAM_DELAY, waitTime,
					Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
					Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
					Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
					Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteStatusDown",
					Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
					Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
					));
			}
		}

		/// <summary>
		/// 棒エフェクトを再生する
		/// </summary>
		private void PlayLineAnimation ()
		{
			var basePosition = image.transform.position;
			var basePosition3D = image.GetComponent<RectTransform>().anchoredPosition3D;
			var imageWidth = image.gameObject.GetComponent<RectTransform> ().sizeDelta.x;				
			for (int i = 0; i < LineCount; i++) {
				GameObject obj = Instantiate(objLine);
				obj.SetActive(true);
				obj.name = "objLine";
				// 棒にアルファ値を適宜設定
				obj.GetComponent<Image>().color = transparencyColor;

				obj.transform.SetParent (gameObject.transform);
				// 描画範囲内でランダムに座標を取得する
				float difX = Random.Range (0, imageWidth) - imageWidth / 2;
				// Lines use the serialized charaInitY and charaMoveY for every target, not the
				// per-size tables.
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(basePosition3D.x + difX, basePosition3D.y + this.charaInitY, basePosition3D.z);
				float randomSize = Random.Range (0f, 1f);
				obj.transform.localScale = Vector3.one;

				// Same stagger as the arrows, so every line also starts before the first one
				// completes.
				float waitTime = i * (animationTime / LineCount);

				iTween.MoveTo(obj, iTween.Hash(
					Constants.ITWEEN_PARAM_Y, basePosition.y - this.charaMoveY, 
					Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.linear, 
					Constants.ITWEEN_PARAM_TIME, animationTime, 
					Constants.ITWEEN_PARAM_DELAY, waitTime,
					Constants.ITWEEN_PARAM_ON_START, "OnStartStatusDown",
					Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
					Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
					Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteStatusDown",
					Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj,
					Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
					));
			}
		}

		/// <summary>
		/// 列からかぶらないように出現させる位置を格納される中からランダムで取得する
		/// </summary>
		/// <returns>New position x.</returns>
		/// <param name="posList">Position list.</param>
		private float GetPosNonOverlap (List<float> posList) {
			// Removes the candidates already taken, then picks one at random. The integer
			// Random.Range excludes its upper bound, so the index stays inside nonList.
			var nonList = new List<float>();
			foreach (var pos in this.arrowDifXPointList) {
				if (!posList.Contains (pos)) {
					nonList.Add (pos);
				}
			}
			return nonList [Random.Range (0, nonList.Count)];
		}

		/// <summary>
		/// ダウンエフェクトが開始
		/// </summary>
		/// <param name="obj">Object.</param>
		public void OnStartStatusDown (GameObject obj)
		{
			// 下に下がる際に棒 or 矢印のアルファ値を変更する
			if (obj.name == "objLine") {
				obj.GetComponent<Image> ().color = this.translucentColor;
			} else {
				obj.GetComponent<Image> ().color = this.defaultColor;
			}
			// Counted when the tween actually starts after its delay, not when the object is
			// created.
			this.effectCount++;
		}

		public void OnCompleteStatusDown (GameObject obj)
		{
			// エフェクトが終了したら、エフェクトを削除
			Destroy (obj);

			// Reaching zero means every started arrow and line has landed. This holds because all
			// the staggered tweens start before the first one completes.
			this.effectCount--;
			if (this.effectCount == 0) {
				// フェードアウトフラグが立っているなら最後に剣のフェードアウトを呼出す
				if (this.isFadeIsEnd) {
					// iTween calls the completion handler by name, so the string must match
					// OnCompleteFadeOUt exactly.
					iTween.ValueTo (this.objSowrd, iTween.Hash (
						Constants.ITWEEN_PARAM_FROM, 1f,
						Constants.ITWEEN_PARAM_TO, 0f,
						Constants.ITWEEN_PARAM_TIME, this.animationSowrdFadeOutTime,
						Constants.ITWEEN_PARAM_ON_UPDATE, new System.Action<object> ((newValue) => {
							OnUpdateAlpha (this.objSowrd, (float)newValue);
						}),
						Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, this.gameObject,
						Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteFadeOUt",
						Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, this.gameObject
						)
					);
				} else {
					// 全てのエフェクト終了後にコールバックを実行し、自身とキャラの画像を削除する
					if (this.callback != null) {
						// The callback runs before this object is destroyed. The cover clone sits
						// under the target's parent, so it is destroyed separately.
						this.callback ();
					}
					Destroy (this.coverImage.gameObject);
					this.coverImage = null;
					Destroy (this.gameObject);
				}
				
			}
		}

		/// <summary>
		/// End of the end-fade path. It performs the same cleanup as the non-fading branch of
		/// OnCompleteStatusDown.
		/// </summary>
		public void OnCompleteFadeOUt ()
		{
			// 全てのエフェクト終了後にコールバックを実行し、自身とキャラの画像を削除する
			if (this.callback != null) {
				this.callback ();
			}
			Destroy (this.coverImage.gameObject);
			this.coverImage = null;
			Destroy (this.gameObject);
		}
	}
}
