/*
 * After sign-in, sends one batch of thirteen requests for the user, all master data, login bonus,
 * information, teams, friend requests, shop products, pawns and spheres, ending with a user
 * lookup.
 */
using UnityEngine;

/// <summary>
/// ユーザーログイン処理の後に行う処理.
/// </summary>
public class SignInAfterProcedures : BatchProcedures
{
	public SignInAfterProcedures(RequestIndicator baseBehaviour) : base(baseBehaviour)
	{
	}

	protected override void Load()
	{
		try
		{
			// The product message appears twice with different arguments, "crystal" and "limited",
			// so the type alone does not identify an entry; the login-limited shop gets
			// "signin_without" here where the sign-up path passes "created_within".
			messageList = new ProceduresRequestFactory()
				.InitList()
				.SetDoneRequest(GetBatchDoneRequest())
				.AddMessage(typeof(DorrotoGiftUserSet_DataTransfer))
				.AddMessage(typeof(DorrotoGiftMasterGetAll_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserHistorySignInFindLoginBonus_DataTransfer))
				.AddMessage(typeof(DorrotoGiftInformationGet_DataTransfer))

				.AddMessage(typeof(DorrotoGiftUserTeamGetAll_DataTransfer))
				.AddMessage(typeof(DorrotoGiftFriendRequestFindByRequestList_DataTransfer))
				.AddMessage(typeof(DorrotoGiftProductLoginLimitedShop_DataTransfer), "signin_without")
				.AddMessage(typeof(DorrotoGiftUserPawnFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserSphereFindByUser_DataTransfer))
				.AddMessage(typeof(DorrotoGiftUserPawnSyncIsValidCampaign_DataTransfer))
				.AddMessage(typeof(DorrotoGiftProductGet_DataTransfer), "crystal")
				.AddMessage(typeof(DorrotoGiftProductGet_DataTransfer), "limited")
				.AddMessage(typeof(DorrotoGiftUserLookup_DataTransfer))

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
