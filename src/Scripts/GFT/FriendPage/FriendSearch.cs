/*
 * Lets the player look up another user by their user code, send that user a friend request, and
 * share their own code. InitDisplay wires the search and copy buttons. A search with a valid code
 * sends a lookup request. If that request shows no dialog, ViewConfirmFriend reads the stored
 * lookup response from DataManager and opens a confirmation modal. Its positive button calls
 * FriendRequest, which submits the request and reports the returned status. The tweet, LINE and
 * mail handlers post a prefilled invitation through SocialWorker, and their callbacks report when
 * sharing is unavailable.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using static Dorroto.PriveFenClient.Sdk.Net.Message;

public class FriendSearch : CanvasBase
{
	Dorroto.PriveFenClient.Sdk.Model.DorrotoGiftUserLookupByCodeResponse userLookupByCodeResponse;

	protected override void Awake()
	{
		base.Awake();
	}

	public override void Init()
	{
		// InitDisplay adds listeners rather than replacing them, so each call to Init adds another
		// handler to each button.
		InitDisplay();
	}

	void InitDisplay()
	{
		GameObjectHelper.FindDeep(this.gameObject, "TextMyId", false).GetComponent<Text>().text = TextUtil.TextYellow(DataManager.user_code);
		GameObjectHelper.FindDeep(this.gameObject, "ButtonSearch", false).GetComponent<Button>().onClick.AddListener(() => {
			SoundManager.PlaySE(SeNum.UI_TAP);
			// The input text is compared as typed, with no trimming.
			string searchId = GameObjectHelper.FindDeep(this.gameObject, "InputField", false).GetComponent<InputField>().text;

			// The own-code check runs before the empty check, so matching the player's own code
			// takes priority.
			if (DataManager.user_code.Equals(searchId))
			{
				ModalCommon.ShowSearchFriendMyID(null);
			}
			else if (ComUtil.IsEmptyString(searchId))
			{
				ModalCommon.ShowSearchFriendEmptyID(null);
			}
			else
			{
				// On success the callback gets no lookup data directly; ViewConfirmFriend reads it
				// from DataManager.FriendRequestFindCodeSearchResponse, so it relies on this
				// request having stored it.
				new Procedures(this, true)
					.DorrotoGiftFriendRequestFindCodeSearchRequest(new DoneRequest((m) =>
					{
						// A true IsShowDialog means a dialog is already being shown for this
						// response, so the confirmation step is skipped.
						if (m.IsShowDialog)
							return;

						ViewConfirmFriend(m);

					}), searchId);
			}
		});


		GameObjectHelper.FindDeep(this.gameObject, "ButtonCopy", false).GetComponent<Button>().onClick.AddListener(() => {
			SoundManager.PlaySE(SeNum.UI_TAP);
			UniClipboard.SetText(DataManager.user_code);
			ModalCommon.ShowSimple("コピー完了", "ユーザーIDをコピーしました。", null);
		});
	}

	protected override void Start()
	{
		base.Start();
	}

	protected override void Update()
	{
		base.Update();
	}

	public void onTappedTweetButton()
	{
		// Only the tweet text ends with hashtags; the LINE and mail texts stop at the link. The
		// {0} placeholder receives the player's own user code.
		string text = string.Format("商品と交換できるクーポンが貰えちゃう今までにないパズルRPGが出てきたよ！\n" +
		                  "キャラクターも可愛いしハマりそう！\n" +
		                  "皆もギフトプラネット始めてID「{0}」と友だちになってね！\n" +
		                  "http://www.sample-game.example/\n" +
		                  "#ギフトプラネット #ギフプラ", DataManager.user_code);
		SoundManager.PlaySE(SeNum.UI_TAP);
		SWorker.SocialWorker.PostTwitter(text, null, PostTweetCallback);
	}

	public void onTappedLineButton()
	{
		string text = string.Format("商品と交換できるクーポンが貰えちゃう今までにないパズルRPGが出てきたよ！\n" +
		               "キャラクターも可愛いしハマりそう！\n" +
		               "皆もギフトプラネット始めてID「{0}」と友だちになってね！\n" +
		               "http://www.sample-game.example/", DataManager.user_code);
		// No separate URL is sent because the link is already part of the message text.
		string url = null;
		SoundManager.PlaySE(SeNum.UI_TAP);
		SWorker.SocialWorker.PostLine(text, url, PostLineCallback);
	}

	public void onTappedMailButton()
	{
		// Despite its name, this variable holds the whole mail body and is passed as bodyText.
		string url = string.Format("商品と交換できるクーポンが貰えちゃう今までにないパズルRPGが出てきたよ！\n" +
		              "キャラクターも可愛いしハマりそう！\n" +
		              "皆もギフトプラネット始めてID「{0}」と友だちになってね！\n" +
		              "http://www.sample-game.example/", DataManager.user_code);
		string subject = "このゲーム一緒にやってみない？";
		string[] toRecipients = null;
		string[] ccRecipients = null;
		string[] bccRecipients = null;
		string bodyText = url;
		SoundManager.PlaySE(SeNum.UI_TAP);
		SWorker.SocialWorker.PostMail(toRecipients, ccRecipients, bccRecipients, subject, bodyText, null, PostMailCallback);
	}


	void PostTweetCallback(SWorker.SocialWorkerResult result)
	{
		// Only NotAvailable produces the share-settings error, while every result is logged.
		if (result == SWorker.SocialWorkerResult.NotAvailable)
		{
			ModalCommon.ShowShareSettingError(Constants.ShareTypeNum.TWITTER, null);
		}
		GFTLog.D("PostTweetCallback = " + result, true);
	}

	void PostLineCallback(SWorker.SocialWorkerResult result)
	{
		if (result == SWorker.SocialWorkerResult.NotAvailable)
		{
			ModalCommon.ShowShareSettingError(Constants.ShareTypeNum.LINE, null);
		}
		GFTLog.D("PostLineCallback = " + result, true);
	}

	void PostMailCallback(SWorker.SocialWorkerResult result)
	{
		if (result == SWorker.SocialWorkerResult.NotAvailable)
		{
			ModalCommon.ShowShareSettingError(Constants.ShareTypeNum.MAIL, null);
		}
		GFTLog.D("PostMailCallback = " + result, true);
	}


	void ViewConfirmFriend(Dorroto.PriveFenClient.Sdk.Net.Message m)
	{
		var info = DataManager.FriendRequestFindCodeSearchResponse;
		long signedAt;
		// The last-visit time falls back to created_at when signed_at is absent. Because
		// created_at.Value is read unconditionally, a missing created_at throws.
		signedAt = info.result.created_at.Value;
		if (info.result.signed_at.HasValue)
		{
			signedAt = info.result.signed_at.Value;
		}
		ModalConfirmFriendApply modal = null;
		// The delegates capture the modal variable and run only after Show has returned and the
		// assignment is done.
		modal = ModalConfirmFriendApply.Show(new ModalConfirmFriendApplyOptions
		{
			useAutoClose = false,
			pawn = new CharaInfo(info.result.team_leader),
			playerName = info.result.name,
			playerRank = info.result.data.rank.Value,
			playerComment = info.result.data.comment,
			playerLastVisit = TimeUtil.SecondsValueBeforeDHMStringFromNow(signedAt),
			negativeButtonDelegate = () =>
			{
				if (modal != null)
				{
					modal.CloseTransition(() =>
					{
					});
				}
			},
			positiveButtonDelegate = () =>
			{
				FriendRequest(modal);
			}
		});
	}


	void FriendRequest(ModalConfirmFriendApply modal)
	{
		var userId = DataManager.user_id;
		// The target comes from the last stored lookup, so the request goes to the user shown in
		// the confirmation modal.
		var friendId = DataManager.FriendRequestFindCodeSearchResponse.result.id.Value;
		new Procedures(this, true)
			.DorrotoGiftFriendRequestSubmitRequest(new DoneRequest((m) =>
			{
				if (m.IsShowDialog)
					return;

				var message = string.Empty;
				// Status 1 means the other user's request was accepted, 2 means a request is
				// already pending, and 3 and 4 both report a re-application. Any other value is
				// reported as a newly sent request.
				switch(DataManager.FriendRequestSubmitResponse.result.status.Value)
				{
					case 1:
						message = "相手の申請を承認しました。";
						break;
					case 2:
						message = "既に申請中です。";
						break;
					case 3:
						message = "再申請しました。";
						break;
					case 4:
						message = "再申請を行いました。";
						break;
					default:
						message = "フレンド申請しました。";
						break;
				}
				ModalCommon.ShowSimple("フレンド検索", message, new ModalCommonOptions
				{
				    closeButtonDelegate = () =>
				    {
						// Closing the result modal also closes the confirmation modal, which stays
						// open while the submit request is in progress.
						modal.CloseTransition(() =>
						{
						});
					}
				});
			}), userId, friendId, "フレンド検索");
	}
}
