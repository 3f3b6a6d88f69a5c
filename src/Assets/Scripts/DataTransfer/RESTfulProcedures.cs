/*
 * Maps each server procedure call to a ProceduresDataTransfer subclass that supplies three hooks.
 * NewRequest builds an SDK request model from positional arguments and from values read on the
 * static DataManager. NewResponseDelegate returns a callback that casts the response to its typed
 * model and stores it on DataManager. ShowMessageDialogDelegate returns a handler that checks RPC
 * error codes and may raise a ModalCommon dialog. The multiplay transfers depend on call order:
 * their requests read DataManager.Encounter.id, while the attack, help and battle-end responses
 * replace DataManager.Encounter, so each later request targets the encounter the previous response
 * returned.
 */
using UnityEngine;

/// <summary>
/// Rest full APIの各実装メソッドを実装するクラス
/// </summary>
public class DorrotoGiftFriendRequestAccept_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// フレンド承認リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Arguments are positional and unboxed with a direct cast, so the caller must pass boxed
		// ints in this order, sender then receiver. For example, NewRequest(12, 34) gives
		// user_id_from 12 and user_id_to 34, while a boxed long or fewer than two arguments
		// throws.
		int user_id_from = (int)arg [0];
		int user_id_to = (int)arg [1];

		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestAcceptRequest () {
			user_id_from = user_id_from,
			user_id_to = user_id_to
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			// The as cast stores null instead of throwing when the response is some other type, so
			// readers of DataManager.FriendRequestAcceptResponse may find null there.
			DataManager.FriendRequestAcceptResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestAcceptResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			// Only RPC errors are inspected; any other message falls to the empty else and is left
			// unchanged.
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				// Each matched code raises its own modal and then sets m.IsShowDialog to true; a
				// code not listed leaves the flag as it was.
				case -32406: //46 承認したフレンド数が上限に達しています
					ModalCommon.ShowApproveFriendLimit();
					m.IsShowDialog = true;
					break;

				case -32405: //フレンド登録したユーザの上限に達しています
					// The title passed here is a fixed literal, unlike the submit transfer, which
					// uses a caller-supplied title.
					ModalCommon.ShowOverOpponentFriend("フレンド上限");
					m.IsShowDialog = true;
					break;
				}
			}else{
			}
		};
	}
}


/// <summary>
/// Friend-request rejection, with the same (from, to) integer argument contract as the accept
/// transfer above.
/// </summary>
public class DorrotoGiftFriendRequestReject_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// フレンド申請却下リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		int user_id_from = (int)arg [0];
		int user_id_to = (int)arg [1];

		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestRejectRequest () {
			user_id_from = user_id_from,
			user_id_to = user_id_to
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.FriendRequestRejectResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestRejectResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				// Code -32404 is matched but takes no action, so it behaves like any unlisted code
				// and leaves IsShowDialog untouched.
				case -32404:// 35 フレンド申請が見つかりません
					break;
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftFriendRequestSubmit_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// Title for this instance's error modals. NewRequest writes it and the handler lambda reads it
	/// later through this, not through a copy, so the title shown is the one from the most recent
	/// NewRequest call on this instance.
	/// </summary>
	public string dialog_title;
	
	/// <summary>
	/// フレンド申請リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		int user_id_from = (int)arg [0];
		int user_id_to = (int)arg [1];
		// The third argument must be a string or null; a null casts without error and becomes the
		// dialog title.
		string dialog_title = (string)arg [2];
		this.dialog_title = dialog_title;
		
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestSubmitRequest () {
			user_id_from = user_id_from,
			user_id_to = user_id_to
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.FriendRequestSubmitResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestSubmitResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				// Codes -32400 and -30404 are listed but do nothing. The four other codes each
				// show a modal titled with dialog_title and set IsShowDialog to true.
				case -32400://29 ユーザーが見つかりません
					break;

				case -32411: //自分のフレンド上限に達しています
					ModalCommon.ShowOverMyFriend(dialog_title);
					m.IsShowDialog = true;
					break;
				case -32402: //相手のフレンド上限に達しています
					ModalCommon.ShowOverOpponentFriend(dialog_title);
					m.IsShowDialog = true;
					break;

				case -32409: // 申請できないユーザー
					ModalCommon.ShowSimple(dialog_title, "相手は既にフレンド登録されています。");
					m.IsShowDialog = true;
					break;

				case -32403: //42 フレンド申請送信数の上限に達しています
					ModalCommon.ShowSimple(dialog_title, "フレンド申請数が上限に達しています。");
					m.IsShowDialog = true;
					break;

				case -30404: // 未退会ユーザーがいる
						break;

				case -32407: //相手のフレンド申請受信上限に達しています
					ModalCommon.ShowSimple(dialog_title, "相手のフレンド申請が上限に達しています。");
					m.IsShowDialog = true;
					break;
				}
			}else{
			}
		};
	}
}

/// <summary>
/// Cancellation of a sent friend request, taking the same (from, to) integer arguments as accept
/// and reject.
/// </summary>
public class DorrotoGiftFriendRequestCancel_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// フレンド申請中止リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		int user_id_from = (int)arg [0];
		int user_id_to = (int)arg [1];

		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestCancelRequest () {
			user_id_from = user_id_from,
			user_id_to = user_id_to
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.FriendRequestCancelResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendRequestCancelResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){

				switch (m.ErrorResponse.error.code.Value) {
				// This code has no effect, the same as an unlisted code.
				case -32404:
					//時間差で自分が相手に申請を引かれた？
					break;
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftMultiplayBattleLog_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// マルチバトル#battle_logリクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Arguments are ignored; the encounter id comes from DataManager.Encounter, so an
		// encounter must already be stored before this request is built.
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayBattleLogRequest () {
			encounter_id = DataManager.Encounter.id
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.MultiplayBattleLogResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayBattleLogResponse;
			// This line reads the response through the property just assigned, so the response
			// must be a DorrotoGiftMultiplayBattleLogResponse. The as cast yields null for any
			// other type and the result access would throw.
			DataManager.BattleLog = DataManager.MultiplayBattleLogResponse.result.battle_log;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftQuestPlay_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// クエストを挑戦リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Argument order is the difficulty string first, then the quest id int. For example,
		// NewRequest(d, 101) sends difficulty d and quest_id 101.
		string diff = (string)arg[0];
		int quest_id = (int)arg [1];
		// user_id and team_no come from DataManager, so a battle team must be selected before this
		// request is built.
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestPlayRequest () {
			user_id = DataManager.user_id,
			team_no = DataManager.SelectedBattleTeamNo,
			quest_id = quest_id,
			difficulty = diff,
			helper_user_id = DataManager.Helper_User != null?DataManager.Helper_User.id:DataManager.user_id, //ヘルパー編成が未実装のため
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.QuestPlayResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestPlayResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftQuestComplete_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// クエストを完了になるリクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Both values come from DataManager and the arguments are ignored. QuestKey must be set
		// before this call, whereas exit and continue take the quest key as an argument.
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestCompleteRequest () {
			user_id = DataManager.user_id,
			quest_key = DataManager.QuestKey,
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.QuestCompleteResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestCompleteResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftQuestExit_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// クエスト終了リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// The first argument is the quest key string and the second is the battle count int. The
		// user id is filled from DataManager.
		string quest_key = (string)arg[0];
		int battle_count = (int)arg [1];

		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestExitRequest () {
			quest_key = quest_key,
			user_id = DataManager.user_id,
			battle_count = battle_count
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.QuestExitResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestExitResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftQuestContinue_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// クエスト継続リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Same argument contract as the exit transfer: quest key string, then battle count int,
		// with user_id taken from DataManager.
		string quest_key = (string)arg[0];
		int battle_count = (int)arg [1];

		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestContinueRequest () {
			quest_key = quest_key,
			user_id = DataManager.user_id,
			battle_count = battle_count
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.QuestContinueResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftQuestContinueResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftFriendDestroy_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// フレンド解除リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Only the target user id is passed. The requesting side is always DataManager.user_id,
		// unlike the friend-request transfers, which take both ids.
		int user_id_to = (int)arg [0];

		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendDestroyRequest () {
			user_id = DataManager.user_id,
			user_id_to = user_id_to
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.FriendDestroyResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendDestroyResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				case -32400://29 ユーザーが見つかりません
					break;

				case -30404://39 未退会ユーザーがいる
					break;
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftFriendFindByUser_DataTransfer : ProceduresDataTransfer
{
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// Arguments are ignored and every flag is fixed. The request asks for user data,
		// signed-at, team leader, friend and friend count, with only_user_data false, for the
		// current DataManager.user_id.
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendFindByUserRequest () {
			user_id = DataManager.user_id,
			with_user_data = true,
			only_user_data = false,
			with_signed_at = true,
			with_team_leader = true,
			with_friend = true,
			with_friend_count = true
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.FriendFindByUserResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftFriendFindByUserResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				// Both listed codes take no action, so every RPC error leaves the message
				// unchanged.
				case -32400://29 ユーザーが見つかりません
					break;

				case -30404://39 未退会ユーザーがいる
					break;
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftHello_DataTransfer : ProceduresDataTransfer
{
		/// <summary>
		/// hello API
		/// </summary>
		/// <returns>The request.</returns>
		public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest (params object[] arg)
		{
				// The word payload is a fixed literal and any arguments are ignored.
				return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftHelloRequest () {
						word = "data in data in"
				};
		}

		public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate ()
		{
				return m => {
						DataManager.HelloResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftHelloResponse;
				};
		}

		public override ShowMessageHandler ShowMessageDialogDelegate ()
		{
				return (m, id) => {
						if (m.IsRPCError) {
								switch (m.ErrorResponse.error.code.Value) {
								}
						} else {
						}
				};
		}
}

public class DorrotoGiftMultiplayAttack_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// マルチバトル#attackリクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// The only argument is the damage int; the user and encounter ids come from DataManager,
		// so an encounter must be stored first.
		int damage = (int)arg [0];
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayAttackRequest () {
			user_id = DataManager.user_id,
			encounter_id = DataManager.Encounter.id,
			damage = damage
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.MultiplayAttackResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayAttackResponse;
			// The attack response replaces both the stored encounter and the battle log, so later
			// multiplay requests use the encounter id returned here. These reads need the response
			// to be of the attack type.
			DataManager.Encounter = DataManager.MultiplayAttackResponse.result.encounter;
			DataManager.BattleLog = DataManager.MultiplayAttackResponse.result.battlelog;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftMultiplayHelp_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// マルチバトル#helpリクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayHelpRequest () {
			encounter_id = DataManager.Encounter.id
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.MultiplayHelpResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayHelpResponse;
			// The help response also replaces DataManager.Encounter, so the next attack or
			// battle-end request targets the encounter returned here.
			DataManager.Encounter = DataManager.MultiplayHelpResponse.result.encounter;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftMultiplayReceiveLog_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// マルチバトル#receive_logリクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// The offset is fixed at 0 on every call, and nothing in this class carries it between
		// calls.
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayReceiveLogRequest () {
			encounter_id = DataManager.Encounter.id,
			offset = 0 //currentphase以前のログをすべて取得することやめた
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.MultiplayReceiveLogResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayReceiveLogResponse;
			// Writes the same DataManager.BattleLog field that the battle_log and attack responses
			// write, so whichever response is handled last determines its content. This result
			// names the field battlelog, not battle_log.
			DataManager.BattleLog = DataManager.MultiplayReceiveLogResponse.result.battlelog;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftMultiplayBattleEnd_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// マルチバトル終了リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		//変更禁止
		int attack_damage = (int)arg [0];
		// Argument order interleaves ints and bools: attack damage, give-up flag, defence damage,
		// turn, lose flag. For example, NewRequest(500, false, 120, 7, false) sends attack_damage
		// 500, is_giveup false, defence_damage 120, turn 7 and is_lose false; swapping an int and
		// a bool position throws InvalidCastException.
		bool is_giveup = (bool)arg [1];
		int defence_damage = (int)arg [2];
		int turn = (int)arg [3];
		bool is_lose = (bool)arg [4];
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayBattleEndRequest () {
			user_id = DataManager.user_id,
			encounter_id = DataManager.Encounter.id,
			attack_damage = attack_damage,
			defence_damage = defence_damage,
			turn = turn,
			is_lose = is_lose,
			is_giveup = is_giveup
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.MultiplayBattleEndResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftMultiplayBattleEndResponse;
			// Encounter, encounter summary and raid event summary are all taken from one result,
			// so they describe the same battle end.
			DataManager.Encounter = DataManager.MultiplayBattleEndResponse.result.encounter;
			DataManager.EncounterSummary = DataManager.MultiplayBattleEndResponse.result.encounter_summary;
			DataManager.RaidEventSummary = DataManager.MultiplayBattleEndResponse.result.raid_event_summary;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}

public class DorrotoGiftStoryAll_DataTransfer : ProceduresDataTransfer
{
	/// <summary>
	/// ストーリー一覧リクエスト
	/// </summary>
	/// <returns>The request.</returns>
	public override Dorroto.PriveFenClient.Sdk.Net.RequestParam NewRequest(params object[] arg)
	{
		// The request carries no fields and any arguments are ignored.
		return new Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftStoryAllRequest () {
		};
	}

	public override Dorroto.PriveFenClient.Sdk.Net.Message.DoneRequest NewResponseDelegate()
	{
		return m => {
			DataManager.StoryAllResponse = m.Response as Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftStoryAllResponse;
		};
	}

	public override ShowMessageHandler ShowMessageDialogDelegate()
	{
		return (m, id) => {
			if(m.IsRPCError){
				// No codes are listed, so an RPC error passes through this handler without a
				// dialog or any change to the message.
				switch (m.ErrorResponse.error.code.Value) {
				}
			}else{
			}
		};
	}
}
