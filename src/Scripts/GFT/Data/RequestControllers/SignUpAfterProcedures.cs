/*
 * After sign-up, sends a one-message batch for the login-limited shop with "created_within",
 * calling StopWithIndicator and rethrowing on failure.
 */
using UnityEngine;

/// <summary>
/// ユーザー登録処理の後に行う処理.
/// </summary>
public class SignUpAfterProcedures : BatchProcedures
{
	public SignUpAfterProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	protected override void Load()
	{
		try
		{
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftProductLoginLimitedShop_DataTransfer), "created_within")
				.SendBatch()
				.GetList();
		}
		catch (System.Exception exp)
		{
			StopWithIndicator();
			throw exp;
		}
	}
}
