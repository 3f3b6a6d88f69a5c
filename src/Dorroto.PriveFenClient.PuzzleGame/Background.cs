/*
 * Shows the puzzle screen's background image and plays the transition into the next battle.
 * SetImage loads a sprite, sized to this object's rect, into the Image cached in Awake.
 * GotoNextBattle places a half-transparent copy of that sprite next to the background and starts
 * three iTween animations on it: a 3-second grow, a 3-second fade, and a slow up-and-down path.
 * When the fade completes, the copy is destroyed and the controller is notified. The scale and
 * alpha callbacks reach the copy through fields set by GotoNextBattle, so they always act on the
 * copy made most recently.
 */
using UnityEngine;
using UnityEngine.UI;
using StansAssets.Animation;

namespace Dorroto.PriveFenClient.PuzzleGame
{
	public class Background : MonoBehaviour
	{
		[SerializeField]
		private BasePuzzleController ctrl;
        private Image backgroundImage;
        /// <summary>
        /// Image and rect of the copy made by GotoNextBattle. The scale and alpha callbacks write
        /// to these, so each new call points them at the newer copy.
        /// </summary>
        private Image backgroundObjImage;
        private RectTransform backgrountObjRectTransform;

		void Awake()
		{
            // SetImage and GotoNextBattle both read this cached Image, so Awake has to run before
            // either is called.
            backgroundImage = this.gameObject.GetComponent<Image>();
		}

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            
        }

        /// <summary>
        /// 背景画像を取得してくる処理
        /// </summary>
        /// <param name="fileName"></param>
        public void SetImage(string fileName)
        {
            // The sprite is requested at this rect's sizeDelta with the fractions cut off, e.g.
            // 750.6 x 1334 asks for 750 x 1334.
            Vector2 imageSize = this.backgroundImage.GetComponent<RectTransform>().sizeDelta;

            this.backgroundImage.sprite = DLImage.GetSprite(fileName, (int)imageSize.x, (int)imageSize.y);
        }

        /// <summary>
        /// 次の戦闘に移る演出
        /// </summary>
        public void GotoNextBattle() 
        {
            // 背景画像オブジェクト生成
            GameObject backgroundObj = new GameObject();
            backgroundObj.transform.SetParent(this.gameObject.transform.parent);
            // Sibling index 1 under the shared parent sets the draw order, because later siblings
            // render on top of earlier ones.
            backgroundObj.transform.SetSiblingIndex(1);
            backgroundObj.AddComponent<Image>();

            // 背景画像を拡縮、フェードさせる
            backgroundObjImage = backgroundObj.GetComponent<Image>();
            backgroundObjImage.sprite = this.backgroundImage.sprite;
            backgrountObjRectTransform = backgroundObj.GetComponent<RectTransform>();
            backgrountObjRectTransform.localScale = Vector3.one;
            backgrountObjRectTransform.anchoredPosition3D = new Vector3(0, -67, 0);
            backgrountObjRectTransform.pivot = new Vector2(0.5f, 0.5f);
            // The copy starts at the background's own size, which is also the size the grow
            // tween's first value (rate 1) produces.
            backgrountObjRectTransform.sizeDelta = this.gameObject.GetComponent<RectTransform>().sizeDelta;
            // Alpha 0.5 matches the fade tween's starting value, so the copy does not flicker on
            // the first frame.
            backgroundObjImage.color = new Color(1, 1, 1, 0.5f);

            // 位置調整する処理を追加
            Vector3 backgroundPos = backgroundObj.transform.position;
            // Six points alternate half a world unit above the start position and back, giving
            // three up-and-down bobs over the 10-second move.
            Vector3[] pathPos = new Vector3[] 
            {
                new Vector3(backgroundPos.x, backgroundPos.y + 0.5f, backgroundPos.z), 
                new Vector3(backgroundPos.x, backgroundPos.y, backgroundPos.z), 
                new Vector3(backgroundPos.x, backgroundPos.y + 0.5f, backgroundPos.z), 
                new Vector3(backgroundPos.x, backgroundPos.y, backgroundPos.z), 
                new Vector3(backgroundPos.x, backgroundPos.y + 0.5f, backgroundPos.z), 
                new Vector3(backgroundPos.x, backgroundPos.y, backgroundPos.z)
            };

            // 拡縮用 
            iTween.ValueTo (backgroundObj, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 0f, Constants.ITWEEN_PARAM_TO, 1f, Constants.ITWEEN_PARAM_TIME, 3f,
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateNextBattleScale", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject));

            // フェード用
            iTween.ValueTo (backgroundObj, iTween.Hash (Constants.ITWEEN_PARAM_FROM, 0.5f, Constants.ITWEEN_PARAM_TO, 0f, Constants.ITWEEN_PARAM_TIME, 3f, 
                Constants.ITWEEN_PARAM_ON_UPDATE, "OnUpdateNextBattleAlpha", Constants.ITWEEN_PARAM_ON_UPDATE_TARGET, gameObject, Constants.ITWEEN_PARAM_ON_COMPLETE, "OnCompleteNextBattle", Constants.ITWEEN_PARAM_ON_COMPLETE_PARAMS, backgroundObj, Constants.ITWEEN_PARAM_ON_COMPLETE_TARGET, gameObject));

            // 位置調整用
            iTween.MoveTo (backgroundObj, iTween.Hash (Constants.ITWEEN_PARAM_PATH, pathPos, Constants.ITWEEN_PARAM_TIME, 10f));
        }

        /// <summary>
        /// 背景画像の拡縮演出
        /// </summary>
        /// <param name="value"></param>
        public void OnUpdateNextBattleScale(float value)
        {
            // 背景画像を拡大縮小させる
            float rate = value * 0.5f + 1;
            // The size is always computed from this background's size, never the copy's current
            // size, so steps do not compound. Value 0 gives rate 1 and value 1 gives rate 1.5, so
            // a 1000 x 800 rect grows to 1500 x 1200.
            float xScale = this.gameObject.GetComponent<RectTransform>().sizeDelta.x * rate;
            float yScale = this.gameObject.GetComponent<RectTransform>().sizeDelta.y * rate;
            backgrountObjRectTransform.sizeDelta = new Vector2(xScale, yScale);
        }

        /// <summary>
        /// 背景画像のフェード演出
        /// </summary>
        /// <param name="value"></param>
        public void OnUpdateNextBattleAlpha(float value)
        {
            // 背景画像にフェードをかける
            this.backgroundObjImage.color = new Color(1, 1, 1, value);
        }

        /// <summary>
        /// 背景演出完了時に呼ばれる処理
        /// </summary>
        /// <param name="obj"></param>
        public void OnCompleteNextBattle(GameObject obj)
        {
            // The fade's completion passes the copy in here after 3 seconds. Destroying it also
            // removes the iTween components on it, which ends the 10-second path move, before the
            // controller is told to continue.
            Destroy(obj);
            ctrl.GotoNextBattleCallBack();
        }
	}
}
