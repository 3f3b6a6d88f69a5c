/*
 * Plays a one-shot "status up" burst over a team image. Each Play method puts a yellow-tinted
 * clone of the image beside it, computes fixed arrow slots, and hands staggered arrow and line
 * clones to iTween, with callbacks on this object. Clones rise from below the image and turn
 * visible when their delay ends, which also counts them in effectCount. Each completion destroys
 * its clone and counts it out; at zero, the caller's callback runs and the cover and this effect
 * object are destroyed, so an instance serves one play.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// パズルゲームネットワーク対戦時のステータスアップエフェクト
    /// </summary>
    public class EffectStatusUp : MonoBehaviour
    {
        /// <summary>
        /// One horizontal slot is built per arrow; it is also the divisor of the arrow stagger
        /// step.
        /// </summary>
        [SerializeField, Header ("出現させる矢印の数") ]
		private int ArrowCount = 5;

		[SerializeField, Header ("出現させる棒の数") ]
		private int LineCount = 10;

        /// <summary>
        /// Each clone's travel time. Delays i * animationTime / count stay below it, so every clone
        /// starts before any finishes and effectCount returns to zero only at the last completion.
        /// With 1.0, arrow delays run 0 to 0.8 and line delays 0 to 0.9.
        /// </summary>
        [SerializeField ,Header("アニメーション時間"), Range (0.0f, 5.0f) ]
		private float animationTime = 1.0f;

		/// <summary>
		/// Read only by PlayCharaStatusUp, where arrows and lines both start this far below the
		/// anchored Y.
		/// </summary>
		[SerializeField, Header("味方側のY軸の初期値"), Range (0.0f, 200.0f) ]
		private float charaInitY = 50.0f;

		/// <summary>
		/// Overwritten from initYDictionary on every PlayEnemyStatusUp, as is enemyMoveY, so these
		/// sliders do not affect enemy plays.
		/// </summary>
		[SerializeField, Header("敵側のY軸の初期値"), Range (0.0f, 200.0f) ]
		private float enemyInitY = 50.0f;

		/// <summary>
		/// Added to the ally image's world Y to give the tween end point.
		/// </summary>
		[SerializeField, Header("味方側のY軸の移動量"), Range (0.0f, 2.0f) ]
		private float charaMoveY = 1.0f;

		[SerializeField, Header("敵側のY軸の移動量"), Range (0.0f, 3.0f) ]
		private float enemyMoveY = 1.0f;

		/// <summary>
		/// Templates for the clones; Start deactivates them.
		/// </summary>
		[SerializeField, Space (10) ]
		private GameObject objArrow;

		[SerializeField ]
		private GameObject objLine;

		private Queue<GameObject> objQueue = new Queue<GameObject>();

		private Image image;
		private System.Action callback;
		/// <summary>
		/// Tinted clone of the target image; destroyed with this object when the effect ends.
		/// </summary>
		private Image coverImage;

		/// <summary>
		/// Arrow offsets from the image's anchored X; each Play method rebuilds it with ArrowCount
		/// entries.
		/// </summary>
		private List<float> arrowDifXPointList = new List<float>();

		/// <summary>
		/// ステータスエフェクトの背景色
		/// </summary>
		/// <value>The cover color.</value>
		private Color coverColor = new Color(1, 1, 0, 0.5f);
		/// <summary>
		/// Lines show at this half alpha once their tween starts.
		/// </summary>
		private Color translucentColor = new Color(1, 1, 1, 0.5f);
		/// <summary>
		/// Clones are created fully transparent and stay hidden through their delay.
		/// </summary>
		private Color transparencyColor = new Color(1, 1, 1, 0);
		private Color defaultColor = new Color(1, 1, 1, 1);

		/// <summary>
		/// Only sizes 1, 2 and 4 are present, so any other enemySize makes PlayEnemyStatusUp throw
		/// KeyNotFoundException. Values are distances below the enemy's anchored Y.
		/// </summary>
		private Dictionary<int, float> initYDictionary = new Dictionary<int, float>(){
			{ 1, 70 }, { 2, 150 }, { 4, 200 }
		};

		/// <summary>
		/// How far above the enemy's world Y the clones end.
		/// </summary>
		private Dictionary<int, float> moveYDictionary = new Dictionary<int, float>(){
			{ 1, 0.5f }, { 2, 2 }, { 4, 3 }
		};

        /// <summary>
        /// 複数エフェクトを順番に動かしていく
        /// </summary>
		private int effectCount = 0;



		// Use this for initialization
		void Start()
		{
			objArrow.SetActive(false);
			objLine.SetActive(false);
		}

		// Update is called once per frame
		void Update()
		{
		}

        /// <summary>
        /// 敵側のステータスアップエフェクト
        /// </summary>
        /// <param name="imageEnemy">Image enemy.</param>
        /// <param name="enemySize">Enemy size.</param>
        /// <param name="callback">Callback.</param>
		public void PlayEnemyStatusUp(Image imageEnemy, int enemySize,  System.Action callback = null)
		{
			// enemySize must be 1, 2 or 4; callback may be null.
			this.image = imageEnemy;
			this.callback = callback;

			// World position, used for the tween target Y; start positions use the anchored
			// initTrans instead.
			Vector3 trans = imageEnemy.transform.position;
			Vector3 initTrans = imageEnemy.GetComponent<RectTransform>().anchoredPosition3D;
			float teamImageBaseWidth = imageEnemy.gameObject.GetComponent<RectTransform>().sizeDelta.x;

			// Symmetric slots. For ArrowCount 4 and width 80, FloorToInt(2) is 2: i=0 gives 0.25,
			// so ±20; i=1 gives 0.5, so ±40; an even count adds no centre, giving {20, -20, 40,
			// -40}.
			arrowDifXPointList = new List<float>();
			for (int i = 0; i < Mathf.FloorToInt(ArrowCount / 2f); i++)
			{
				var posXCoef = 0.5f * (i + 1) / Mathf.FloorToInt(ArrowCount / 2f);
				arrowDifXPointList.Add(posXCoef * teamImageBaseWidth);
				arrowDifXPointList.Add(-posXCoef * teamImageBaseWidth);
			}
			// The centre slot keeps the slot count equal to ArrowCount for odd counts.
			if (ArrowCount % 2 == 1)
			{
				arrowDifXPointList.Add(0f);
			}

            // 背景絵を生成
			coverImage = Instantiate(image) as Image;
			// Shares the target's parent at sibling index 1, so it draws before later siblings;
			// the anchored position is copied next so it covers the image.
			coverImage.transform.SetParent(image.transform.parent);
			coverImage.transform.SetSiblingIndex(1);
			coverImage.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x, initTrans.y, initTrans.z);//敵画像のローカル座標と合わせる
			coverImage.transform.localScale = Vector3.one;
			coverImage.color = coverColor;


			// Replaces the inspector values for this play.
			enemyInitY = initYDictionary[enemySize];
			enemyMoveY = moveYDictionary[enemySize];

            // 自身
			this.gameObject.SetActive(true);

            // 位置リスト
			var posXList = new List<float>() { };


            // 指定された矢印の数だけ、出現させる
			for (int i = 0; i < ArrowCount; i++)
			{
				var obj = Instantiate(objArrow) as GameObject;
				obj.name = "objArrow";
				// Alpha 0 until OnStartStatusUp runs for this clone.
				obj.GetComponent<Image>().color = transparencyColor;

                // 自身を親とする
				obj.transform.SetParent(this.gameObject.transform);

                // X（横位置）をcoverImage内で重ならないようにする
				var posXDif = GetPosNonOverlap(posXList);
				// Recording the pick excludes it from the next GetPosNonOverlap call.
				posXList.Add(posXDif);

                // 開始位置を約定（X軸はcoverImage内の重ならない値）
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y - enemyInitY, initTrans.z);

				// Float Random.Range includes both ends, giving each arrow a uniform scale from
				// 0.5 to 1.
				var scaleValue = Random.Range(0.5f, 1f);
				obj.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

                // 直前のオブジェクトのM秒後に、再生開始する
				float delay = i * (animationTime / ArrowCount);

                // Y軸に移動させる
                iTween.MoveTo(obj, iTween.Hash(  
							Constants.ITWEEN_PARAM_Y, trans.y + enemyMoveY, 
							Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
							Constants.ITWEEN_PARAM_TIME, animationTime, 
							Constants.ITWEEN_PARAM_DELAY, delay,
							Constants.ITWEEN_PARAM_ON_START, "OnStartStatusUp",
							Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
							Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
							Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteArrowUp", 
							Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj, 
							Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET,this.gameObject));
			}

			//縦棒を必要数作り、開始位置にスタンバイさせる
			for (int i = 0; i < LineCount; i++)
			{
                // LineObjectを生成
				var obj = Instantiate(objLine) as GameObject;
				// Lines take random X positions and no slot, so they may overlap.
				obj.name = "objLine";
				obj.GetComponent<Image>().color = transparencyColor;
                
                // 自身を親とする
				obj.transform.SetParent(this.gameObject.transform);

				//ランダムで左右
				var posXDif = Random.Range(0f, teamImageBaseWidth) - (teamImageBaseWidth / 2);
                // 横方向座標をcoverImage内でランダムな値とし、スタンバイ
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y - enemyInitY, initTrans.z);
				// Reparenting keeps the world transform, so the local scale is reset.
				obj.transform.localScale = Vector3.one;

                
                // 直前のオブジェクトのM秒後に、再生開始する
				float delay = i * (animationTime / LineCount);
                // Y軸に移動させる
				iTween.MoveTo(obj, iTween.Hash(
							Constants.ITWEEN_PARAM_Y, trans.y + enemyMoveY, 
							Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
							Constants.ITWEEN_PARAM_TIME, animationTime, 
							Constants.ITWEEN_PARAM_DELAY, delay,
							Constants.ITWEEN_PARAM_ON_START, "OnStartStatusUp",
							Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
							Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
							Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteLineUp", 
							Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj, 
							Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET,this.gameObject));
			}

		}

        /// <summary>
        /// 味方側のステータスアップエフェクト
        /// </summary>
        /// <param name="imageChara">Image chara.</param>
        /// <param name="callback">Callback.</param>
		public void PlayCharaStatusUp(Image imageChara, System.Action callback = null)
		{
			// Uses the inspector values charaInitY and charaMoveY instead of a size table.
			this.image = imageChara;
			this.callback = callback;

			Vector3 trans = imageChara.transform.position;
			Vector3 initTrans = imageChara.GetComponent<RectTransform>().anchoredPosition3D;
			float teamImageBaseWidth = imageChara.gameObject.GetComponent<RectTransform>().sizeDelta.x;

			// Same slot construction as in PlayEnemyStatusUp; see the example there.
			arrowDifXPointList = new List<float>();
			for (int i = 0; i < Mathf.FloorToInt(ArrowCount / 2f); i++)
			{
				var posXCoef = 0.5f * (i + 1) / Mathf.FloorToInt(ArrowCount / 2f);
				arrowDifXPointList.Add(posXCoef * teamImageBaseWidth);
				arrowDifXPointList.Add(-posXCoef * teamImageBaseWidth);
			}
			if (ArrowCount % 2 == 1)
			{
				arrowDifXPointList.Add(0f);
			}

            // 背景絵を生成
			coverImage = Instantiate(image) as Image;
			coverImage.transform.SetParent(image.transform.parent);
			coverImage.transform.SetSiblingIndex(1);
			coverImage.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x, initTrans.y, initTrans.z);//味方画像のローカル座標と合わせる
			coverImage.transform.localScale = Vector3.one;
			coverImage.color = coverColor;

            // 自身
			this.gameObject.SetActive(true);

            // 位置リスト
			var posXList = new List<float>() { };

            // 指定された矢印の数だけ、出現させる
			for (int i = 0; i < ArrowCount; i++)
			{
				// Arrows start charaInitY below the image and end at its world Y plus charaMoveY.
				var obj = Instantiate(objArrow) as GameObject;
				obj.name = "objArrow";
				obj.GetComponent<Image>().color = transparencyColor;
				
                // 自身を親とする
				obj.transform.SetParent(this.gameObject.transform);

                // X（横位置）をcoverImage内で重ならないようにする
				var posXDif = GetPosNonOverlap(posXList);
				posXList.Add(posXDif);

                // 開始位置を約定（X軸はcoverImage内の重ならない値）
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y - charaInitY, initTrans.z);

				var scaleValue = Random.Range(0.5f, 1f);
				obj.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);


                // 直前のオブジェクトのM秒後に、再生開始する
				float delay = i * (animationTime / ArrowCount);

                // Y軸に移動させる
				iTween.MoveTo(obj, iTween.Hash(  
							Constants.ITWEEN_PARAM_Y, trans.y + charaMoveY, 
							Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
							Constants.ITWEEN_PARAM_TIME, animationTime, 
							Constants.ITWEEN_PARAM_DELAY, delay,
							Constants.ITWEEN_PARAM_ON_START, "OnStartStatusUp",
							Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
							Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
							Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteArrowUp", 
							Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj, 
							Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET,this.gameObject));
			}

            // 縦棒を必要数作り、開始位置にスタンバイさせる
			for (int i = 0; i < LineCount; i++)
			{
                // Objectを生成
				var obj = Instantiate(objLine) as GameObject;
				obj.name = "objLine";
				obj.GetComponent<Image>().color = transparencyColor;

                // 自身を親とする
				obj.transform.SetParent(this.gameObject.transform);

				//ランダムで左右
				var posXDif = Random.Range(0f, teamImageBaseWidth) - (teamImageBaseWidth / 2);
                // 横方向座標をcoverImage内でランダムな値とし、スタンバイ
				obj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(initTrans.x + posXDif, initTrans.y - charaInitY, initTrans.z);
				// Reset after reparenting, which keeps the world transform.
				obj.transform.localScale = Vector3.one;


                // 直前のオブジェクトのM秒後に、再生開始する
				float delay = i * (animationTime / LineCount);
                // Y軸に移動させる
				iTween.MoveTo(obj, iTween.Hash(
							Constants.ITWEEN_PARAM_Y, trans.y + charaMoveY, 
							Constants.ITWEEN_PARAM_EASE_TYPE, iTween.EaseType.easeInQuad,
							Constants.ITWEEN_PARAM_TIME, animationTime, 
							Constants.ITWEEN_PARAM_DELAY, delay,
							Constants.ITWEEN_PARAM_ON_START, "OnStartStatusUp",
							Constants.ITWEEN_PARAM_ON_START_PARAMS, obj,
							Constants.ITWEEN_PARAM_ON_START_TARGET, this.gameObject,
							Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteLineUp", 
							Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, obj, 
							Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET,this.gameObject));

			}

		}

        /// <summary>
        /// ポジションをかぶらないように判定する
        /// </summary>
        /// <returns>The position non overlap.</returns>
        /// <param name="posList">Position list.</param>
		public float GetPosNonOverlap(List<float> posList)
		{
            // ALLポジションリスト
			var posXDifDispCandidateList = new List<float>();
			// Keeps only the slots no earlier arrow has taken, so candidates shrink by one per
			// arrow.
			foreach (var val in arrowDifXPointList)
			{
				if (!posList.Contains(val))
				{
					posXDifDispCandidateList.Add(val);
				}
			}
			// Integer Random.Range excludes the upper bound, so the index is valid while a
			// candidate remains; a call after ArrowCount picks would find none and throw.
			return posXDifDispCandidateList[Random.Range(0, posXDifDispCandidateList.Count)];
		}

        /// <summary>
        /// アニメーション用色変更
        /// </summary>
        /// <param name="obj">Object.</param>
		public void OnStartStatusUp(GameObject obj)
		{
			// The name set at creation tells lines from arrows.
			if (obj.name == "objLine")
			{
				obj.GetComponent<Image>().color = translucentColor;
			}
			else
			{
				obj.GetComponent<Image>().color = defaultColor;
			}
			// Counts the clone as running until its completion callback.
			effectCount++;
		}

		public void OnUpdateAlpha(GameObject obj, float value)
		{
		}

        /// <summary>
        /// 矢印のアニメーションが完了したら発火する
        /// </summary>
        /// <param name="obj">Object.</param>
		public void OnCompleteArrowUp(GameObject obj)
		{
            // 矢印を削除
			Destroy(obj);
			// Arrows and lines share this counter, so the last clone to finish triggers the
			// teardown.
			effectCount--;
            // アニメーションのコールバック作成
            // 順次コールバック作成
			if (effectCount == 0)
			{
				// Debug log of the teardown.
				GFTLog.D("OnCompleteStatusUp objQueue.Count:0", true);
				if(callback != null){
					GFTLog.D("callback.Invoke", true);
					callback();
				}
				// Destroy removes objects at the end of the frame, so the method finishes normally
				// after destroying its own object.
				Destroy(coverImage.gameObject);
				coverImage = null;

                //ステータスを上げ終わったらオブジェクトを削除
                Destroy(this.gameObject);
			}
		}

        /// <summary>
        /// 棒のアニメーションが完了したら発火する
        /// </summary>
        /// <param name="obj">Object.</param>
		public void OnCompleteLineUp(GameObject obj)
		{
			// The line counterpart of OnCompleteArrowUp, with the same counting and teardown.
			Destroy(obj);
			effectCount--;
			//アニメーションのコールバック作成
			//順次コールバック作成
			if (effectCount == 0)
			{
				GFTLog.D("OnCompleteStatusUp objQueue.Count:0", true);
				if(callback != null){
					GFTLog.D("callback.Invoke", true);
					callback();
				}
				Destroy(coverImage.gameObject);
				coverImage = null;

                //ステータスを上げ終わったらオブジェクトを削除
                Destroy(this.gameObject);
			}
		}
    }
}
