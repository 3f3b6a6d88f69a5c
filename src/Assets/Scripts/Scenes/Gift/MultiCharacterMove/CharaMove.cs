/*
 * Moves a character image around an ellipse and dims it when it is at the back. The angle is
 * OrgDegree plus Degree, and position comes from its cosine and sine scaled by width and height.
 * Brightness is sin(angle + 180°) clamped to 0.5–1. Update reads CharColor each frame, which moves
 * the character and tints it together.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharaMove : MonoBehaviour {

	public float OrgDegree { get; set; }
	public float Degree { get; set; }
	public Color CharColor {
		get { 
			// Reading this property also moves the object.
			transform.localPosition = getMovePostion(((OrgDegree + Degree) * Mathf.Deg2Rad));
			// Brightness ignores speed. A total angle of 90° gives sin 270° = -1, clamped to 0.5
			// (dim). An angle of 270° gives 1 (full bright).
			float param = Mathf.Clamp(Mathf.Sin((OrgDegree + 180 + Degree) * Mathf.Deg2Rad), 0.5f, 1);	
			return new Color (param,param,param,1);
		}
	}
    public bool isFrontChara() {
        float param = Mathf.Clamp(Mathf.Sin((OrgDegree + 180 + Degree) * Mathf.Deg2Rad), 0.5f, 1);
        // The front counts as any brightness above 0.75, midway between the 0.5–1 clamp limits.
        if (param > 0.75f) {
            return true;
        }
        return false;
    }
    [SerializeField]
    private Image image;
	[SerializeField]
	private float speed = 2.0f;
	[SerializeField]
	private float width = 4;
	[SerializeField]
	private float height = 4;

	// Use this for initialization
	void Awake(){
	}

	void Start () {
		transform.localPosition = getMovePostion(OrgDegree * Mathf.Deg2Rad);
		CoroutineCommon.CallWaitForOneFrame(() => {
			// Scale is set one frame after Start.
			transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		});//0.8はscaleの最大値
	}

	void Update () {
		image.color = CharColor;
	}

	private Vector3 getMovePostion(float delta){
		float x = Mathf.Cos(delta * speed) * (width / 2.0f);
		float y = Mathf.Sin(delta * speed) * (height / 2.0f);
        // z uses the same sine as y, so nearer characters sort differently in depth.
        float z = Mathf.Sin(delta * speed) * (height / 2.0f);
		// Dividing y by 1.5 flattens the ellipse vertically.
		return new Vector3(x, y / 1.5f, z);
	}

    public void SetSprite(Sprite sprite) {
        // A null sprite leaves the current image unchanged.
        if (sprite != null) {
            image.sprite = sprite;
        }
    }
}
