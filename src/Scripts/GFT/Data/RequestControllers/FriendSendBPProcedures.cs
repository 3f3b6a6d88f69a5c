/*
 * Sends BP to all friends and, in the same batch, refetches the BP friend list; it takes no input.
 */
using UnityEngine;

/// <summary>
/// BP送信処理.
/// </summary>
public class FriendSendBPProcedures : BatchProcedures
{
    public FriendSendBPProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
    {
    }

    protected override void Load()
    {
        try
        {
            messageList = new ProceduresRequestFactory()
                .InitList()
                .SetDoneRequest(GetBatchDoneRequest())
                .AddMessage(typeof(DorrotoGiftFriendSendBPAll_DataTransfer))
                .AddMessage(typeof(DorrotoGiftFriendFindBPFriend_DataTransfer))
                .SendBatch()
                .GetList();
        }
        catch (System.Exception exp)
        {
            // On failure StopWithIndicator runs first, then the exception propagates.
            StopWithIndicator();
            throw exp;
        }
    }
}
