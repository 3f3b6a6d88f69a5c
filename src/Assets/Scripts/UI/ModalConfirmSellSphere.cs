/*
 * Confirms selling a sphere. Show opens the prefab with a fixed title and question. UpdateContent
 * shows the sphere icon, the equipped chara's name if there is one, and the sale gold. The open
 * transition then starts one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;

public class ModalConfirmSellSphereOptions : ModalBaseOptions
{
	public UserBox_UserSphere_TableJson sphere;
	public CharaInfo pawn;
}


public class ModalConfirmSellSphere : ModalBase
{
	[SerializeField] private SphereLargeIcon spereLargeIcon;
	[SerializeField] private Text charaNameText;
	[SerializeField] private Text goldText;


	// --------------------------------------------------
	// 初期化

	public static ModalConfirmSellSphere Show(ModalConfirmSellSphereOptions options = null)
	{
		ModalBase base_modal_view = ModalBase.Show("ModalConfirmSellSphere",
			"スフィア売却", "選択したスフィアを\n売却してもよろしいですか？", options);

		var modal_view = (ModalConfirmSellSphere)base_modal_view;
		modal_view.UpdateContent(options);

		CoroutineCommon.CallWaitForOneFrame(() =>
		{
			modal_view.OpenTransition();
		});

		return modal_view;
	}

	// --------------------------------------------------
	// コンテンツ

	public void UpdateContent(ModalConfirmSellSphereOptions options = null)
	{
		if (options != null) {
			if (options.sphere != null) {
				spereLargeIcon.SetInfo(options.sphere);
			}
			// The CharaGroup object, found by deep search under this modal, is shown with the
			// chara name only when a pawn is given and hidden otherwise.
			if (options.pawn != null) {
				GameObjectHelper.FindDeep(transform, "CharaGroup").SetActive(true);
				charaNameText.text = TextUtil.TextYellow(options.pawn.CharaName);
			}
			else {
				GameObjectHelper.FindDeep(transform, "CharaGroup").SetActive(false);
			}
			// Sale gold is read from the sphere's status gold_add and written in yellow.
			goldText.text = TextUtil.TextYellow(options.sphere.sphere.data.status.gold_add);
		}
	}
}
