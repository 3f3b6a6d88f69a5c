/*
 * Holds one strategy class per server procedure. Each one builds its request from DataManager
 * fields and supplies a completion delegate that writes the response back into DataManager, plus a
 * hook that may change how an error is treated. The base class holds the shared error handling:
 * IsNetErrorDialog decides whether a failure gets one of the fixed dialogs, and
 * ShowUnknownRPCErrorDialog covers the remaining RPC errors. ProceduresRequestFactory calls
 * NewRequest, NewResponseDelegate and ShowMessageDialogDelegate once per message it builds, then
 * runs the error checks inside its own completion wrapper. Closing a dialog returns to the Title
 * scene, except the version-up dialog, which opens the app store.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;

public abstract class ProceduresDataTransfer
{
	/// <summary>
	/// The factory invokes this with the message only, so view_id takes its default of 0 there.
	/// </summary>
	public delegate void ShowMessageHandler(Message m = null, int view_id = 0);
	
	/// <summary>
	/// arg receives the extra arguments given to AddMessage; none of the overrides shown read it.
	/// </summary>
	public abstract RequestParam NewRequest(params object[] arg);

	/// <summary>
	/// The factory runs this delegate only when the message has no network, SDK or RPC error flag.
	/// </summary>
	public abstract Message.DoneRequest NewResponseDelegate();
	
	/// <summary>
	/// Returns true after opening a dialog and setting IsShowDialog for the failures handled here.
	/// Returns false both on success and for RPC errors with other codes, leaving those to
	/// ShowMessageDialogDelegate and ShowUnknownRPCErrorDialog. SDK errors are tested before
	/// missing network, so a message with both flags gets the dialog that names the procedure.
	/// </summary>
	public virtual bool IsNetErrorDialog(Message m)
	{
		string proc = m.Request.Params.GetProcedure();
		
		if (m.IsSDKError)
		{
			GFTLog.E("Procedures-ERR: IsSDKError:" + proc , true);

            // IsShowDialog makes the factory call the caller's doneRequest and makes later batch
            // messages skip their own handling.
            m.IsShowDialog = true;
            ModalCommon.ShowNetworkError("通信エラー:" + proc , new ModalCommonOptions{
                closeButtonDelegate = () =>
                {
                    // Closing the dialog leaves the current scene for Title.
                    ComUtil.SceneLoad("Title");
                }} );

			return true;
		}
		else if (m.IsNoNetWork)
		{
			GFTLog.E("Procedures-ERR: IsNoNetWork:" + proc , true);
			m.IsShowDialog = true;
            // Unlike the SDK branch, this dialog text does not include the procedure name.
            ModalCommon.ShowNetworkError("通信エラー" , new ModalCommonOptions{
                closeButtonDelegate = () =>
                {
                    ComUtil.SceneLoad("Title");
                }} );
			
			return true;
		}

		// Reached only when neither transport flag is set, because both branches above return.
		if (m.IsRPCError)
		{
			string errorMessage = m.ErrorResponse.error.message;
			int errorCode = m.ErrorResponse.error.code.Value;
			GFTLog.E("Procedures-ERR [" + proc + "]:[" + errorCode + "][" + errorMessage + "]", true);

			// Only codes -32503 and -32426 get a fixed dialog here; any other RPC code falls
			// through to return false.
			if (errorCode == -32503) 
			{
                ModalCommon.ShowMaintenance(new ModalCommonOptions
                {
                    closeButtonDelegate = () =>
                    {
                        ComUtil.SceneLoad("Title");
                    }
                });
				m.IsShowDialog = true;
				
				return true;
		    }
            else if (errorCode == -32426) 
            {
                ModalCommon.ShowAppVersionUp(new ModalCommonOptions
                {
                    closeButtonDelegate = () =>
                    {
                        // This dialog opens the app store on close instead of loading Title.
                        AppStore.Open();
                    }
                });
                m.IsShowDialog = true;
				
				return true;
			}
        }

		// Also reached for successful messages, so false alone does not mean an error occurred.
		return false;
	}

	/// <summary>
	/// Fallback for RPC errors that IsNetErrorDialog did not claim and ShowMessageDialogDelegate
	/// did not clear. The factory calls it only while IsRPCError is still true.
	/// </summary>
	public virtual void ShowUnknownRPCErrorDialog(Message m)
	{
		string proc = m.Request.Params.GetProcedure();
		string errorMessage = m.ErrorResponse.error.message;
		int errorCode = m.ErrorResponse.error.code.Value;
			
		GFTLog.E("Procedures-ERR [" + proc + "]:[" + errorCode + "][" + errorMessage + "]", true);
		
		// The body is three parts, each followed by a blank line: "proc:" plus the procedure,
		// "code:" plus the number, then the raw server message.
		string mes = string.Empty;
		mes += "proc:" + proc + "\n\n";
		mes += "code:" + errorCode + "\n\n";
		mes += string.Empty + errorMessage + "\n\n";
		
        ModalCommon.ShowNetworkError(mes , new ModalCommonOptions{
            closeButtonDelegate = () =>
            {
                ComUtil.SceneLoad("Title");
            }} );
       
		// Setting the flag after the dialog lets the factory log this message as an error and lets
		// later batch messages see that a dialog is open.
		m.IsShowDialog = true;
	}
	
	/// <summary>
	/// Default hook, run before the factory's success and error split. It leaves the message
	/// unchanged; an override can clear IsRPCError for a code it accepts, as
	/// DorrotoGiftUserSet_DataTransfer does.
	/// </summary>
	public virtual ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			// Both switches hold only a default case, so neither branch changes the message.
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Returns whatever request and completion delegate were assigned to its properties, so a caller
/// can supply them without a dedicated subclass. Error handling is the base behaviour.
/// </summary>
public class Null_DataTransfer : ProceduresDataTransfer
{
	public RequestParam RequestParam { get; set; }
	public Message.DoneRequest doneRequest { get; set; }

	public override RequestParam NewRequest(params object[] arg)
	{
		// Null unless the property was set before the factory built the message.
		return this.RequestParam;
	}
	
	public override Message.DoneRequest NewResponseDelegate()
	{
		return this.doneRequest;
	}
}

/// <summary>
/// Signs in with the user id and code that sign-up stored, then keeps the returned token.
/// </summary>
public class DorrotoGiftUserSignIn_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftUserSignInRequest()
		{
			id = DataManager.user_id,
			code = DataManager.user_code,
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.UserSignInResponse = m.Response as DorrotoGiftUserSignInResponse;
			DataManager.user_token = DataManager.UserSignInResponse.result.token;
			// Runs after the token is assigned, so the saved preferences include it.
			DataManager.SavePlayerPrefs();
		};
	}
	
	/// <summary>
	/// Same as the base hook; no error code is treated specially.
	/// </summary>
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Registers a new user from the device details in DataManager; element is always sent as "red".
/// </summary>
public class DorrotoGiftUserSignUp_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftUserSignUpRequest()
		{
			name = DataManager.user_name,
			device_token = DataManager.DeviceToken,
			udid = DataManager.UDID,
			device_name = DataManager.DeviceName,
			os_type = DataManager.OSType,
			os_version = DataManager.OSVersion,
			element = "red"
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
		    // The id and code stored here are what sign-in, lookup and set send later, so this
		    // response must be handled before those requests are built. All four values are then
		    // saved together.
		    DataManager.UserSignUpResponse = m.Response as DorrotoGiftUserSignUpResponse;
			DataManager.user_id = DataManager.UserSignUpResponse.result.id.Value;
			DataManager.user_code = DataManager.UserSignUpResponse.result.code;
			DataManager.secret = DataManager.UserSignUpResponse.result.secret;
			DataManager.user_token = DataManager.UserSignUpResponse.result.token;
            DataManager.SavePlayerPrefs();
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Sends the full editable profile in one request. Its comment, EnableNotification and
/// TutorialProgress are values that the lookup response writes, so a set made after a lookup sends
/// them back unchanged unless they were edited.
/// </summary>
public class DorrotoGiftUserSet_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		GFTLog.W("NewRequest TutorialProgress:" + DataManager.TutorialProgress , true);

		var request = new DorrotoGiftUserSetRequest()
		{
			id = DataManager.user_id,
			name = DataManager.user_name,
			comment = DataManager.comment,
			device_token = DataManager.DeviceToken,
			udid = DataManager.UDID,
			device_name = DataManager.DeviceName,
			os_type = DataManager.OSType,
			os_version = DataManager.OSVersion,
			allow_notification = DataManager.EnableNotification,
			tutorial_progress = DataManager.TutorialProgress
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.UserSetResponse = m.Response as DorrotoGiftUserSetResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				// Code -32403 is turned into a non-error. The factory then logs the call as
				// finished and calls the caller's doneRequest, but the response delegate was
				// skipped earlier, so UserSetResponse keeps its previous value.
				case -32403:
					m.IsRPCError = false;
					break;
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Fetches the current user's full record and copies profile settings into DataManager.
/// </summary>
public class DorrotoGiftUserLookup_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Every with_ flag is set, is_active is true and on_cache is false.
		var request = new DorrotoGiftUserLookupRequest()
		{
			id = DataManager.user_id,
			code = DataManager.user_code,
			is_active = true,
			on_cache = false,
			with_data_sensitive = true,
			with_data = true,
			with_friend = true,
			with_friend_count = true,
			with_pawn = true,
			with_team = true,
			with_team_leader = true,
			with_signed_at = true
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			// Fills the DataManager fields that DorrotoGiftUserSet_DataTransfer later sends, so a
			// lookup before a set keeps the server values intact.
			DataManager.UserLookupResponse = m.Response as DorrotoGiftUserLookupResponse;
			DataManager.comment = DataManager.UserLookupResponse.result.data.comment;
			DataManager.DefaultPartyNo = DataManager.UserLookupResponse.result.data.set_user_team_no.Value;
			DataManager.EnableNotification = DataManager.UserLookupResponse.AllowNotification;
			DataManager.TutorialProgress = DataManager.UserLookupResponse.TutorialProgress;
			GFTLog.W("NewResponseDelegate TutorialProgress:" + DataManager.UserLookupResponse.TutorialProgress , true);
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Parameterless calls: each sends an empty request, stores the cast response in its own
/// DataManager field, and uses the base error handling.
/// </summary>
public class DorrotoGiftPawnGetAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftPawnGetAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			// as yields null for a response of another type, so the field is set to null instead
			// of throwing.
			DataManager.PawnGetAllResponse = m.Response as DorrotoGiftPawnGetAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Same pattern as DorrotoGiftPawnGetAll_DataTransfer, storing into PawnGroupAllResponse.
/// </summary>
public class DorrotoGiftPawnGroupAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftPawnGroupAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.PawnGroupAllResponse = m.Response as DorrotoGiftPawnGroupAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Same pattern, storing into PawnTagAllResponse.
/// </summary>
public class DorrotoGiftPawnTagAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftPawnTagAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.PawnTagAllResponse = m.Response as DorrotoGiftPawnTagAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Same pattern, storing into SkillAllResponse.
/// </summary>
public class DorrotoGiftSkillAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftSkillAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.SkillAllResponse = m.Response as DorrotoGiftSkillAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Same pattern, storing into SkillConditionAllResponse.
/// </summary>
public class DorrotoGiftSkillConditionAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftSkillConditionAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.SkillConditionAllResponse = m.Response as DorrotoGiftSkillConditionAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Same pattern, storing into SkillGroupAllResponse.
/// </summary>
public class DorrotoGiftSkillGroupAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftSkillGroupAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.SkillGroupAllResponse = m.Response as DorrotoGiftSkillGroupAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}

/// <summary>
/// Same pattern, storing into SphereAllResponse.
/// </summary>
public class DorrotoGiftSphereAll_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		var request = new DorrotoGiftSphereAllRequest()
		{
		};
		return request;
	}
	
	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return delegate (Dorroto.PriveFenClient.Sdk.Net.Message m) 
		{
			DataManager.SphereAllResponse = m.Response as DorrotoGiftSphereAllResponse;
		};
	}
	
	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return delegate(Message m, int view_id)
		{
			if (m.IsRPCError)
			{
				int errorCode = m.ErrorResponse.error.code.Value;
				switch(errorCode)
				{
				default:
					break;
				}
			}
			else
			{
				switch(view_id)
				{
				default:
					break;
				}
			}
		};
	}
}
