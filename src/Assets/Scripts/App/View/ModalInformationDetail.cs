/*
 * Shows one announcement: the title, the update time and a type badge come from the information
 * cached in DataManager, and the body is loaded into a web view. UpdateContent fills the header
 * when the options carry an id. One frame later it starts the open transition, and once that
 * completes it points the WebViewController at the page for informationId and enables it.
 * OnClickPositiveButton disables the web view before the base handler runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ModalInformationDetailOptions : ModalBaseOptions
{
    /// <summary>
    /// When null, the header is not filled and informationId keeps its previous value, which is 0
    /// on a new instance.
    /// </summary>
    public int? id;
}

public class ModalInformationDetail : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Text infoTitleText;

    [SerializeField]
    private Text infoTimeText;

    [SerializeField]
    private GameObject infoTypeObject;

    // ----------------------------------------------
    // private variables

    private int informationId;

    // ----------------------------------------------
    // public methods

    public static ModalInformationDetail Show(ModalInformationDetailOptions options = null)
    {
        var modalView = (ModalInformationDetail)ModalBase.Show("ModalInformationDetail", "運営からのお知らせ", null, options);

        modalView.UpdateContent(options);

        return modalView;
    }


    public void UpdateContent(ModalInformationDetailOptions options = null)
    {
        if (options != null)
        {
            if (options.id.HasValue)
            {
                // get information data
                var infomation = DataManager.InformationGetResponse.InformationData(options.id);

                // create text
                var infoDate = String.Format("{0}更新", TimeUtil.ConvertUnixTimeToString(infomation.updated_at.Value, false));

                // set text
                this.infoTitleText.text = infomation.subject;
                this.infoTimeText.text = TextUtil.TextWhite(infoDate);

                // set information type
                var infoTypeNum = Constants.InformationTypeDictonary[infomation.type];
                // At most one badge is shown, the one matching the type; a type missing from the
                // dictionary makes the lookup above throw.
                GameObjectHelper.FindDeep(this.infoTypeObject, "ImageEvent", false).SetActive((infoTypeNum == Constants.InformationTypeNum.EVENT));
                GameObjectHelper.FindDeep(this.infoTypeObject, "ImageNews", false).SetActive((infoTypeNum == Constants.InformationTypeNum.NEWS));
                GameObjectHelper.FindDeep(this.infoTypeObject, "ImageImportant", false).SetActive((infoTypeNum == Constants.InformationTypeNum.IMPORTANT));

                this.informationId = options.id.Value;
            }
        }

        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            // The web view is started only after the open transition completes, so it does not
            // appear while the modal is still animating.
            this.OpenTransition(() => {
                var webView = base.gameObject.GetComponent<WebViewController> ();
                webView.Url = "http://d-api.info-portal.example/www/information/index.html#id/" + this.informationId;
                webView.Valid ();
            });
        });
    }


    public override void OnClickPositiveButton()
    {
        // Destroy WebView.
        WebViewController webView = base.gameObject.GetComponent<WebViewController> ();
        // Disabled before the base handler runs, while this component and its WebViewController
        // still exist.
        webView.Invalid ();

        base.OnClickPositiveButton ();
    }
}
