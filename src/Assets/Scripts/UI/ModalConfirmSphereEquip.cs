/*
 * Confirms swapping a sphere onto a chara. Two entry points open the same prefab and title and
 * differ only in the body text. One covers a sphere another chara already wears, and the other
 * covers a sphere of the same category already equipped. Both then run UpdateContent, which shows
 * the sphere and the current sphere's title and body texts, and start the open transition one
 * frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class ModalConfirmSphereEquipOptions : ModalBaseOptions
{
    public UserBox_UserSphere_TableJson sphere;
    public string currentSphereTitleText;
    public string currentSphereBodyText;
}


public class ModalConfirmSphereEquip : ModalBase
{
	[SerializeField] private SphereLargeIcon spereLargeIcon;
	[SerializeField] private Text currentSphereTitleText;
	[SerializeField] private Text currentSphereBodyText;


	// --------------------------------------------------
	// 初期化

	public static ModalConfirmSphereEquip ShowWithSameChara(ModalConfirmSphereEquipOptions options = null)
	{
		// Body for the case where another chara already has this sphere equipped.
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmSphereEquip",
		                                           "スフィア装備",
		                                           "他のキャラクターが\nすでに装備しています。\n付け替えて装備してもよろしいですか？",
		                                           options);

		var modal_view = (ModalConfirmSphereEquip)base_modal_view;
		modal_view.UpdateContent(options);

        CoroutineCommon.CallWaitForOneFrame(() =>
            {
                modal_view.OpenTransition();
            });

        return modal_view;
    }

	public static ModalConfirmSphereEquip ShowWithSameCategory(ModalConfirmSphereEquipOptions options = null)
	{
		// Body for the case where a sphere of the same category is already equipped.
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmSphereEquip",
		                                           "スフィア装備",
		                                           "同じカテゴリのスフィアを\nすでに装備しています。\n付け替えて装備してもよろしいですか？",
		                                           options);
		
		var modal_view = (ModalConfirmSphereEquip)base_modal_view;
		modal_view.UpdateContent(options);
		
		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});
		
		return modal_view;
	}
	
	// --------------------------------------------------
	// コンテンツ
	
	public void UpdateContent(ModalConfirmSphereEquipOptions options = null)
    {
        // Each field is applied only when non-null, so null options or fields keep the prefab
        // text. The current sphere's body is written in yellow.
        if (options != null) {
            if (options.sphere != null) {
                spereLargeIcon.SetInfo(options.sphere);
            }
            if (options.currentSphereTitleText != null) {
                currentSphereTitleText.text = options.currentSphereTitleText;
            }
            if (options.currentSphereBodyText != null) {
                currentSphereBodyText.text = TextUtil.TextYellow(options.currentSphereBodyText);
            }
        }
    }
}
