/*
 * Base for procedures that send several messages as one batch and report the batch once. Start
 * stores the callback, shows the indicator, then calls Load, which subclasses override to build
 * and send messages, using GetBatchDoneRequest as each message's completion.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;

public abstract class BatchProcedures : Indicator
{
    public delegate void DoBatchMessage(List<Message> messageList, bool IsError);

	protected DoBatchMessage doBatchMessage = null;
	
	protected Procedures procedures;
	
	List<Message> _messageList = null;
    /// <summary>
    /// Gets or sets the message list. 
    /// </summary>
    /// <value>The list of the message.</value>
    protected List<Message> messageList 
	{
		get { return _messageList; } 
		set
		{
			_messageList = value;
			// A null assignment keeps the previous messageSize.
			if (_messageList != null)
			{
				messageSize = _messageList.Count;
			}
	    }
	}
	protected int messageSize = 0;

    public BatchProcedures(RequestIndicator baseBehaviour)
        : base(baseBehaviour, true)
    {
        procedures = new Procedures(baseBehaviour, false);
    }

	public virtual void Start(DoBatchMessage doBatchMessage)
	{
		this.doBatchMessage = doBatchMessage;

		StartWithIndicator();
		Load();
	}

    protected virtual void Load()
    {
    }

	protected Message.DoneRequest GetBatchDoneRequest() 
	{
		return delegate (Message m) 
		{
			// Only the message whose request ID equals messageSize - 1 ends the batch. With three
			// messages that is ID 2, and earlier completions return here.
			if (m.Request.ID != messageSize - 1)
				return;

			StopWithIndicator();

			doBatchMessage(messageList, IsViewDialogForBatch(messageList));
		};
	}

	private static bool IsViewDialogForBatch(List<Message> buildList)
	{
		if (buildList == null)
			return false;

		foreach(Message message in buildList)
		if (message.IsShowDialog)
			return true;

		return false;
	}
}
