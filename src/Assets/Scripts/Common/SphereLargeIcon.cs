/*
 * Shows a large sphere icon with a title and a body text. The icon comes from SphereIcon's
 * group-id texture table, and TextUtil wraps the group name as a yellow title.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;


public class SphereLargeIcon : MonoBehaviour {

    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private Text explainTitleText;

    [SerializeField]
    private Text explainBodyText;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetInfo(UserBox_UserSphere_TableJson json) {
        // Resourcesから取得
        this.iconImage.sprite = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + SphereIcon.EffectResDictonary[(int)json.sphere.group_id]);

        this.explainTitleText.text = TextUtil.TextYellow(json.sphere.group.name);
        this.explainBodyText.text = json.sphere.data.detail;

    }

}
