/*
 * Shows the announcement list. UpdateContent finds the "TableView" child and locks its scroll at
 * 1.0. It unlocks the scroll only when the open transition, started one frame later, completes, so
 * the table cannot be scrolled while the modal opens.
 */
using UnityEngine;

public class ModalInformationList : ModalBase
{
    // ----------------------------------------------
    // private variables

    private InformationListTableViewController tableView;

    // ----------------------------------------------
    // public methods

    public static ModalInformationList Show(ModalBaseOptions options = null)
    {
        var modalView = (ModalInformationList)ModalBase.Show("ModalInformationList", "運営からのお知らせ", null, options);

        modalView.UpdateContent(options);

        return modalView;
    }

    public void UpdateContent(ModalBaseOptions options = null)
    {
        var informationTable = GameObjectHelper.FindDeep(this.transform, "TableView");

        this.tableView = informationTable.gameObject.GetComponent<InformationListTableViewController>();
        // Stays locked until the OpenTransition callback below runs.
        this.tableView.LockScroll(1.0f);

        CoroutineCommon.CallWaitForOneFrame(() => {
            this.OpenTransition(() => {
                this.tableView.UnlockScroll();
            });
        });
    }
}
