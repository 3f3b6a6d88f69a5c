/*
 * Shows a sphere's details and, when one is given, the chara that has it. Show opens the prefab
 * under a fixed title, and UpdateContent fills the sphere icon and chara. The open transition then
 * starts one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
public class ModalDetailSphereOptions : ModalBaseOptions
{
	public UserBox_UserSphere_TableJson sphere;
	public CharaInfo pawn;
}


public class ModalDetailSphere : ModalBase
{
	[SerializeField] private SphereLargeIcon sphereLargeIcon;
	[SerializeField] private CharaIcon charaIcon;
	[SerializeField] private Text charaTitleText;
	[SerializeField] private Text charaBodyText;

	// --------------------------------------------------
	// 初期化
	
	public static ModalDetailSphere Show(ModalDetailSphereOptions options = null)
	{
		ModalBase base_modal_view = ModalBase.Show("ModalDetailSphere", "スフィア詳細", null, 
			options);
		
		var modal_view = (ModalDetailSphere)base_modal_view;
		modal_view.UpdateContent(options);
		
		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				modal_view.OpenTransition();
			});
		
		return modal_view;
	}
	
	// --------------------------------------------------
	// コンテンツ
	
	public void UpdateContent(ModalDetailSphereOptions options = null)
	{
		if (options != null) {
			if (options.sphere != null) {
				sphereLargeIcon.SetInfo(options.sphere);
			}
			// With a pawn, the icon and name are set. Without one, the icon object is deactivated,
			// while the title and body texts are only disabled as components.
			if (options.pawn != null) {
				charaIcon.SetInfo(options.pawn, new CharaIconInfo());
				charaBodyText.text = options.pawn.CharaName;
			}
			else {
				charaIcon.gameObject.SetActive(false);
				charaTitleText.enabled = false;
				charaBodyText.enabled = false;
			}
		}
	}
}
