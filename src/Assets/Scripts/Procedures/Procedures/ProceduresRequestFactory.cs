/*
 * Builds Message objects for server procedures and collects them into a batch. AddMessage gets a
 * pooled ProceduresDataTransfer for the given type and wraps its request, completion and error
 * hooks in one completion delegate. It then appends the message, numbered by the current list
 * length, and SendBatch hands the list to GiftService. SetDoneRequest must come before AddMessage,
 * because each message captures BuildDoneRequest at build time.
 */
using System;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using System.Collections.Generic;

internal class ProceduresRequestFactory
{
	/// <summary>
	/// Static, so every factory shares one transfer instance per type, created on first request and
	/// reused afterwards.
	/// </summary>
	static Dictionary<System.Type,ProceduresDataTransfer> InstancePool = new Dictionary<System.Type, ProceduresDataTransfer>();

 	public System.Type TransferType {get; set;}
 	public ProceduresBase p{get; set;}

	public ProceduresDataTransfer NewProceduresDataTransfer()
	{
		if (InstancePool.ContainsKey(TransferType))
			return InstancePool[TransferType];
		
		ProceduresDataTransfer pt = Activator.CreateInstance(TransferType) as ProceduresDataTransfer;
		
		InstancePool.Add(TransferType,pt);
		return pt;
	}

	Message.DoneRequest BuildDoneRequest;
	
	public Message BuildMessage (
    	int batchId, 
    	Message.DoneRequest doneRequest,
        ProceduresDataTransfer pt,
        params object[] arg
		)
	{
		RequestParam m_param = pt.NewRequest(arg);
		Message.DoneRequest m_done_request = pt.NewResponseDelegate();
		ProceduresDataTransfer.ShowMessageHandler m_showMessage = pt.ShowMessageDialogDelegate();
		ProceduresBase p = this.p;
		
		// Stores the response only on a clean success. A batch dialog, a fixed error dialog, the
		// transfer's hook and then the unknown-RPC dialog each get a chance to claim the message,
		// in that order. The caller's doneRequest runs on success or after a fixed dialog.
		Message.DoneRequest m_OnDone = delegate (Message m) 
		{
			string m_proc = m.Request.Params.GetProcedure();
			
			StopCoroutine ();
			
			if (!m.IsNoNetWork && !m.IsSDKError && !m.IsRPCError) 
			{
				m_done_request (m);
			}
			
			// A dialog already raised by any message in this factory's list stops all further
			// handling of this one.
			if (IsViewDialogForBatch())
			{
				GFTLog.E("Procedures-END  :"+m_proc + "(" + m.Request.ID + ") IsViewDialogForBatch" , true);
			}
			else if (pt.IsNetErrorDialog(m))
			{
				if (m.IsShowDialog)
				{
					doneRequest (m);
				}
			}
			else
			{
				m_showMessage(m);
				
				if (m.IsShowDialog) 
				{
					GFTLog.I("Procedures-WARN  :"+m_proc + "(" + m.Request.ID + ")" , true);
				}
				else if (!m.IsRPCError) 
				{
					GFTLog.I("Procedures-END  :"+m_proc + "(" + m.Request.ID + ")" , true);
					doneRequest (m);
				}
				else 
				{
					pt.ShowUnknownRPCErrorDialog(m);
					if (m.IsShowDialog)
					{
						GFTLog.I("Procedures-ERR  :"+m_proc + "(" + m.Request.ID + ")" , true);
					}
				}
			}
		};
		 
		return Message.BuildMessage(m_param, m_OnDone, batchId);
	}
	
	
	/// <summary>
	/// Hides p's indicator when the factory has one; factories without p skip this step.
	/// </summary>
	void StopCoroutine()
	{
		if (p == null)
			return;
				
		p.StopWithIndicator();
	}
	
	#region ParallelExecution
	bool IsBatch()
	{
		return !(buildList.Count == 0);
	}

	protected bool IsViewDialogForBatch()
	{
		if (buildList == null)
			return false;
					
		foreach(Message message in buildList)
			if (message.IsShowDialog)
			return true;
		
		return false;
	}
	
	#region FactoryMethodForBatch
    List<Message> buildList = new List<Message>();

	/// <summary>
	/// Starts a fresh list; a list returned earlier by GetList still holds the old messages.
	/// </summary>
	public ProceduresRequestFactory InitList()
	{
		buildList = new List<Message>();
		return this;
	}

	public ProceduresRequestFactory SetDoneRequest(Message.DoneRequest doneRequest)
	{
		BuildDoneRequest = doneRequest;
		return this;
	}
	
	public ProceduresRequestFactory AddMessage(
		System.Type transferType,
		params object[] arg)
	{
		TransferType = transferType;
		ProceduresDataTransfer pt = NewProceduresDataTransfer();
		
		// Passing buildList.Count numbers the messages 0, 1, 2 in the order they are added.
		Message item = BuildMessage(
			buildList.Count,
			BuildDoneRequest,
			pt,
			arg);
		
		buildList.Add(item);
		return this;
	}
	
	public List<Message> GetList()
	{
		return buildList;
	}

    public ProceduresRequestFactory SendBatch()
	{
        GiftService.SendBatchMessage(buildList);
        return this;
	}
    #endregion

    #endregion


}
