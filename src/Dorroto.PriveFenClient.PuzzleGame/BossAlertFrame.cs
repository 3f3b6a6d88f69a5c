/*
 * Scrolls two alert strips sideways by scrollSpeed every frame, in the direction set by
 * isRightToLeft. While looping is on, a strip that moves a full objWidth past the origin jumps 2 x
 * objWidth to the other side, so two strips placed objWidth apart form an endless band. After
 * StopLoop both strips run off, and Update then resets them to the positions saved in Start and
 * deactivates the object. InitFrame does that reset at once and turns looping back on.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class BossAlertFrame : MonoBehaviour {

        #region Editor Settings
        [SerializeField]
        private GameObject objGroupAlert1;
        private RectTransform rectGroupAlert1;
        /// <summary>
        /// Anchored position captured in Start. It is restored when the strips run off and by
        /// InitFrame.
        /// </summary>
        private Vector3 alert1DefaultAnchorPos = new Vector3();

        [SerializeField]
        private GameObject objGroupAlert2;
        private RectTransform rectGroupAlert2;
        private Vector3 alert2DefaultAnchorPos = new Vector3();



        [SerializeField]
        private float scrollSpeed = 1.0f;
        [SerializeField]
        private bool isRightToLeft = true;
        #endregion

        #region Private Variables
        /// <summary>
        /// Width of one strip. Both the wrap jump (2 x 750 = 1500) and the off-screen test use it.
        /// </summary>
        private float objWidth = 750f;
        private bool isLoop = true;
        #endregion

    	// Use this for initialization
    	void Start () 
        {
            // InitFrame and Update both depend on the RectTransforms cached here.
            rectGroupAlert1 = objGroupAlert1.GetComponent<RectTransform>();
            alert1DefaultAnchorPos = new Vector3(rectGroupAlert1.anchoredPosition3D.x
                 , rectGroupAlert1.anchoredPosition3D.y
                 , rectGroupAlert1.anchoredPosition3D.z);

            rectGroupAlert2 = objGroupAlert2.GetComponent<RectTransform>();
            alert2DefaultAnchorPos = new Vector3(rectGroupAlert2.anchoredPosition3D.x
                 , rectGroupAlert2.anchoredPosition3D.y
                 , rectGroupAlert2.anchoredPosition3D.z);
    	}
    	
    	// Update is called once per frame
    	void Update () 
        {
            // The off-screen checks below can only pass once looping is off, because while looping
            // the move methods bring any strip past the edge straight back.
            if(isRightToLeft)
            {
                RightToLeft();
                if (rectGroupAlert1.anchoredPosition3D.x <= -objWidth)
                { 
                    if (rectGroupAlert2.anchoredPosition3D.x <= -objWidth) 
                    {
                        // Both strips are past the edge, so they are reset and the object is
                        // hidden, which also stops Update until it is activated again.
                        rectGroupAlert1.anchoredPosition3D = alert1DefaultAnchorPos;
                        rectGroupAlert2.anchoredPosition3D = alert2DefaultAnchorPos;
                        this.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                LeftToRight();
                if (rectGroupAlert1.anchoredPosition3D.x >= objWidth)
                { 
                    if (rectGroupAlert2.anchoredPosition3D.x >= objWidth) 
                    { 
                        rectGroupAlert1.anchoredPosition3D = alert1DefaultAnchorPos;
                        rectGroupAlert2.anchoredPosition3D = alert2DefaultAnchorPos;
                        this.gameObject.SetActive(false);
                    }
                }
            }
    	}

        private void LeftToRight()
        {
            this.rectGroupAlert1.anchoredPosition3D = new Vector3(this.rectGroupAlert1.anchoredPosition3D.x + scrollSpeed
                , this.rectGroupAlert1.anchoredPosition3D.y
                , this.rectGroupAlert1.anchoredPosition3D.z);
            if (rectGroupAlert1.anchoredPosition3D.x >= objWidth && isLoop) 
            {
                // Example with speed 1: x 749.5 becomes 750.5 and passes objWidth, then jumps to
                // -749.5, one strip width behind the other strip.
                this.rectGroupAlert1.anchoredPosition3D = new Vector3(this.rectGroupAlert1.anchoredPosition3D.x - objWidth * 2
                    , this.rectGroupAlert1.anchoredPosition3D.y
                    , this.rectGroupAlert1.anchoredPosition3D.z);
            }

            this.rectGroupAlert2.anchoredPosition3D = new Vector3(this.rectGroupAlert2.anchoredPosition3D.x + scrollSpeed
                , this.rectGroupAlert2.anchoredPosition3D.y
                , this.rectGroupAlert2.anchoredPosition3D.z);
            if (rectGroupAlert2.anchoredPosition3D.x >= objWidth && isLoop) 
            {
                this.rectGroupAlert2.anchoredPosition3D = new Vector3(this.rectGroupAlert2.anchoredPosition3D.x - objWidth * 2
                    , this.rectGroupAlert2.anchoredPosition3D.y
                    , this.rectGroupAlert2.anchoredPosition3D.z);
            }
        }

        private void RightToLeft()
        {
            this.rectGroupAlert1.anchoredPosition3D = new Vector3(this.rectGroupAlert1.anchoredPosition3D.x - scrollSpeed
                , this.rectGroupAlert1.anchoredPosition3D.y
                , this.rectGroupAlert1.anchoredPosition3D.z);
            // Mirror of LeftToRight: -750.5 jumps to 749.5.
            if (rectGroupAlert1.anchoredPosition3D.x <= -objWidth && isLoop)
            {
                this.rectGroupAlert1.anchoredPosition3D = new Vector3(this.rectGroupAlert1.anchoredPosition3D.x + objWidth * 2
                    , this.rectGroupAlert1.anchoredPosition3D.y
                    , this.rectGroupAlert1.anchoredPosition3D.z);
            }

            this.rectGroupAlert2.anchoredPosition3D = new Vector3(this.rectGroupAlert2.anchoredPosition3D.x - scrollSpeed
                , this.rectGroupAlert2.anchoredPosition3D.y
                , this.rectGroupAlert2.anchoredPosition3D.z);
            if (rectGroupAlert2.anchoredPosition3D.x <= -objWidth && isLoop)
            {
                this.rectGroupAlert2.anchoredPosition3D = new Vector3(this.rectGroupAlert2.anchoredPosition3D.x + objWidth * 2
                    , this.rectGroupAlert2.anchoredPosition3D.y
                    , this.rectGroupAlert2.anchoredPosition3D.z);
            }
        }

        public void StartLoop()
        {
            isLoop = true;
        }
        public void StopLoop()
        {
            isLoop = false;
        }

        /// <summary>
        /// Resets at once, whatever the scroll state, and then deactivates, so Update does not run
        /// again until the object is activated.
        /// </summary>
        public void InitFrame()
        {
            this.rectGroupAlert1.anchoredPosition3D = alert1DefaultAnchorPos;
            this.rectGroupAlert2.anchoredPosition3D = alert2DefaultAnchorPos;
            isLoop = true;
            this.gameObject.SetActive(false);
        }
    }
}
