/*
 * Each public method picks a DataTransfer type and passes it, with the callback and arguments, to
 * Send. Send turns the indicator on and sends a batch holding just that one message through
 * ProceduresRequestFactory. If building or sending throws, the indicator is stopped and the
 * exception goes back to the caller. On a normal return Send leaves the indicator on.
 */
using Dorroto.PriveFenClient.Sdk.Net;

/// <summary>
/// 1 件ずつ送る通信: DorrotoGiftXxxRequest(done, args) は DorrotoGiftXxx_DataTransfer を送る
/// </summary>
public class Procedures : ProceduresBase
{
	/// <summary>
	/// Passing false makes StartWithIndicator and StopWithIndicator do nothing, so requests run
	/// without NowLoading.
	/// </summary>
	public Procedures(RequestIndicator baseBehaviour, bool useIndicator = true)
		: base(baseBehaviour, useIndicator)
	{
	}

	/// <summary>
	/// Because the isIndicating flag belongs to this instance, a second call while the indicator
	/// from an earlier call is still showing does not start it again.
	/// </summary>
	void Send(System.Type transferType, Message.DoneRequest doneRequest, object[] arg)
	{
		// Started before the factory is built, so the indicator covers the whole send.
		StartWithIndicator();
		try
		{
			new ProceduresRequestFactory { p = this }
				.InitList()
				.SetDoneRequest(doneRequest)
				.AddMessage(transferType, arg)
				.SendBatch();
		}
		catch (System.Exception exp)
		{
			// Undoes StartWithIndicator so that a failed send does not leave NowLoading on screen.
			StopWithIndicator();
			throw exp;
		}
	}

	/// <summary>
	/// Like every method below, this passes arg on untouched. Calling with no extra arguments gives
	/// an empty array, while passing a single null gives a null array.
	/// </summary>
	public void DorrotoGiftFriendFindBPFriendRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftFriendFindBPFriend_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftFriendFindByUserRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftFriendFindByUser_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftFriendRequestFindByRequestListRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftFriendRequestFindByRequestList_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftFriendRequestFindCodeSearchRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftFriendRequestFindCodeSearch_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftFriendRequestSubmitRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftFriendRequestSubmit_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftInformationGetRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftInformationGet_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayAttackRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayAttack_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayBattleEndRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayBattleEnd_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayBattleLogRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayBattleLog_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayBattleRequestRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayBattleRequest_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayBattleRewardRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayBattleReward_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayHelpRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayHelp_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayRankingRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayRanking_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayReceiveLogRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayReceiveLog_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftMultiplayRecordingRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftMultiplayRecording_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftPlayQuestFindAllQuestWithPlayStatusRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftPlayQuestFindAllQuestWithPlayStatus_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftProductGetRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftProductGet_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftQuestContinueRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftQuestContinue_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserExtensionGetRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserExtensionGet_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserFindHelperRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserFindHelper_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserGiftCountUnreadRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserGiftCountUnread_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserGiftCouponListUpAddRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserGiftCouponListUpAdd_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserGiftUseCouponRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserGiftUseCoupon_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserLookupByCodeRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserLookupByCode_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserMigrationUseCodeByUnsignedUserRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserMigrationUseCodeByUnsignedUser_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserSignInRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserSignIn_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserSignUpRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserSignUp_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserSwearWordCheckRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserSwearWordCheck_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserLookupRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserLookup_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserMigrationGetCodeRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserMigrationGetCode_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserMigrationUseCodeRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserMigrationUseCode_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserPresentFindByUserExRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserPresentFindByUserEx_DataTransfer), doneRequest, arg);
	}

	public void DorrotoGiftUserSetRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserSet_DataTransfer), doneRequest, arg);
	}

	/// <summary>
	/// This method shares its name with the request class DorrotoGiftUserTeamGetAllRequest, but it
	/// only passes the DataTransfer type to Send and does not build that class itself.
	/// </summary>
	public void DorrotoGiftUserTeamGetAllRequest(Message.DoneRequest doneRequest, params object[] arg)
	{
		Send(typeof(DorrotoGiftUserTeamGetAll_DataTransfer), doneRequest, arg);
	}
}
