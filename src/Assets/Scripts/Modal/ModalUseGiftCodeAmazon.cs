/*
 * Shows a gift-code modal with fixed title text and fills its labels from the options before the
 * opening transition starts one frame later. The copy button puts the shown code on the clipboard
 * and confirms this with a simple modal.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine;
using UnityEngine.UI;

public class ModalUseGiftCodeAmazonOptions : ModalBaseOptions
{
    /// <summary>
    /// Shown as given, and also the exact text the copy button copies.
    /// </summary>
    public string giftCode;
    public string giftTitle;
    public string limitDateTime;
}

public class ModalUseGiftCodeAmazon : ModalBase
{
    [SerializeField]
    Text giftTitleText;
    [SerializeField]
    Text giftCodeText;
    [SerializeField]
    Text limiteDateTimeText;
    [SerializeField]
    Button copyButton;

    public static ModalUseGiftCodeAmazon Show(ModalUseGiftCodeAmazonOptions options = null)
    {
        // UpdateContent runs right after creation, so the labels are already filled when the
        // delayed opening transition plays.
        ModalBase modalView = ModalBase.Show("ModalUseGiftCodeAmazon", "ギフトコード利用", null, options);
        ((ModalUseGiftCodeAmazon)modalView).UpdateContent(options);
        // CorotineCommomのCallメソッド内に、InitのanimatorSetStateを入れる。書き換えず、アニメーションが再生するための対策
        CoroutineCommon.CallWaitForOneFrame(delegate
        {
            ((ModalUseGiftCodeAmazon)modalView).OpenTransition(null);
        });
        return (ModalUseGiftCodeAmazon)modalView;
    }

    public void UpdateContent(ModalUseGiftCodeAmazonOptions options = null)
    {
        // With null options the prefab's labels and the copy button keep whatever they already
        // had.
        if (options != null)
        {
            giftTitleText.text = TextUtil.TextYellow(options.giftTitle);
            giftCodeText.text = options.giftCode;
            limiteDateTimeText.text = "有効期限：" + options.limitDateTime;
            // Clearing the listeners first means that calling UpdateContent again replaces the
            // copy handler instead of stacking a second one.
            copyButton.onClick.RemoveAllListeners();
            copyButton.onClick.AddListener(delegate
            {
                // Copies the label's current text rather than options.giftCode, so the clipboard
                // matches what is on screen.
                UniClipboard.SetText(giftCodeText.text);
                ModalCommon.ShowSimple("コピー完了", "ギフト券番号をコピーしました。", null);
            });
        }
    }
}
