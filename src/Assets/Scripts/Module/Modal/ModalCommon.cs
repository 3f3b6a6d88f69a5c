/*
 * Builds and opens the shared text popup that shows confirmations, results and errors, with one
 * static factory per message. Every factory runs the same steps in order. It gets a view from
 * ModalBase.Show under the "ModalCommon" key and casts it to this class. It fills the top, body,
 * highlight and sub text slots, then picks the two-button or the single-close-button layout. It
 * copies the close callback out of the options and finally queues OpenTransition through
 * CoroutineCommon. Some factories first stop the loading display and re-enable the scene's
 * EventSystem. OnClickCloseButton later uses the callback stored during setup.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Extends ModalBase and uses its Show, OpenTransition, CloseTransition, useAutoClose and bodyText
/// members. This class adds only the extra text slots, the two button groups and the stored close
/// callback.
/// </summary>
public class ModalCommon : ModalBase {

	//=========================================================================================
	// FIELD [SerializeField]
	//=========================================================================================

	// informations
	[SerializeField] private GameObject topTextGroup;
	/// <summary>
	/// The highlight slot is an Image whose direct child named "Text" holds the string. The setters
	/// switch the Image's GameObject on or off and write into that child.
	/// </summary>
	[SerializeField] private Image      highlight;
	/// <summary>
	/// Holds a child named "TextSub". It is shown when a sub string is given, hidden when the
	/// string is null, and shown with empty text by SetUpNoButton.
	/// </summary>
	[SerializeField] private GameObject subTextGroup;

	// buttons
	[SerializeField] private GameObject buttonGroup;
	/// <summary>
	/// The two layouts come only from hiding one of these groups. SetUp2Button hides
	/// buttonCloseGroup, and SetUpCloseButton hides buttonGroup.
	/// </summary>
	[SerializeField] private GameObject buttonCloseGroup;

	//=========================================================================================
	// FIELD Private
	//=========================================================================================

	// values
	private System.Action closeButtonDelegate;

	//=========================================================================================
	// METHOD Public
	//=========================================================================================

	//---------------------------------------------------------------
	// ShowDataRestoration
	//---------------------------------------------------------------
	public static ModalCommon ShowDataRestoration(ModalCommonOptions options = null)
	{
		// A missing options object is replaced with a fresh default, so the button-title
		// assignments below always have an object to write to.
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// These titles are set whether or not the caller passed options, so they overwrite any
		// titles the caller put there. Other factories, such as ShowUnderCrystal, set titles only
		// when options were supplied.
		options.negativeButtonTitle = "キャンセル";
		options.positiveButtonTitle = "実行する";

		// Show returns the base type. Each cast below throws InvalidCastException if the component
		// it produced is not a ModalCommon.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"データ復旧",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ダウンロードデータの破損による不具合が\n発生した場合などに、一度削除し改めて\nダウンロードすることで、現象が改善する\n場合があります。\n\n" + TextUtil.TextYellow("お客様のプレイデータが") + "\n" + TextUtil.TextYellow("消えることはありません。"),
			highlight: null,
			sub:       "データの復旧を実行しますか？");

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		// Text, layout and close callback are all set synchronously before this point. Only the
		// open animation goes through CallWaitForOneFrame, and the lambda captures modalView, so
		// the animated view is the same one returned.
		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		// The returned view already holds any close callback from options, because UpdateContent
		// ran before the open transition was scheduled.
		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteTakeover
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteTakeover(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Body text only. The top, highlight and sub arguments are null, so SetUpModel hides those
		// three groups and the single close button is the only control.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"引き継ぎ完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ゲームデータの引き継ぎが\n完了しました。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowTakeoverError
	//---------------------------------------------------------------
	public static ModalCommon ShowTakeoverError(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same single-button, body-only layout as the takeover result above. Only the title and
		// the error body differ.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ユーザーIDまたは引き継ぎコードが\n一致しません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowQuestResume
	//---------------------------------------------------------------
	public static ModalCommon ShowQuestResume(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// As in ShowDataRestoration, the titles are written after the null check, so they apply to
		// both default and caller options.
		options.negativeButtonTitle = "いいえ";
		options.positiveButtonTitle = "再開する";

		// The body warns that choosing the negative button counts as a give-up. This method only
		// shows the popup, so any give-up handling has to be attached through the options passed
		// in.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"クエスト再開",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "途中で中断されたクエストデータがあります\n\nクエストを再開しますか？\n\n「いいえ」を選択するとギブアップ扱いとなり\nホーム画面に戻ります。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowMaintenance
	//---------------------------------------------------------------
	public static ModalCommon ShowMaintenance(ModalCommonOptions options = null)
	{
		// This preamble (stop the loading display, then enable the EventSystem) appears in the
		// maintenance, version-up, gift-send error, registration error, date-update and
		// network-error factories.
		NowLoading.StopImmediate();

		// FindObjectOfType returns null when the scene has no EventSystem. Setting enabled would
		// then throw NullReferenceException, so the scene must contain one before this factory is
		// called.
		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"メンテナンス中",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ただいま、メンテナンスを実施しております。\n\nおそれいりますが、サービス再開まで\nしばらくお待ちください。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteReceive
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteReceive(string titleText, string highlightText, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// The title and body are built from titleText. For titleText "X", the title becomes
		// "X受け取り" and the body "下記のXを受け取りました。", while highlightText goes into the highlight slot
		// unchanged.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			titleText + "受け取り",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "下記の" + titleText + "を受け取りました。",
			highlight: highlightText,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowFailReceivePresent
	//---------------------------------------------------------------
	public static ModalCommon ShowFailReceivePresent(string titleText, string highlightText, string subText, ModalCommonOptions options = null)
	{
		// Options are passed through unchanged and may be null. UpdateContent ignores null
		// options, so no callback is stored in that case. A null subText concatenates as an empty
		// string, leaving the body ending in a line break.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			titleText + "受け取り",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "下記の" + titleText + "は所持数上限のため\n" + subText,
			highlight: highlightText,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowAppVersionUp
	//---------------------------------------------------------------
	public static ModalCommon ShowAppVersionUp(ModalCommonOptions options = null)
	{
		// Same loading-stop and EventSystem preamble as ShowMaintenance, so the same need for an
		// EventSystem in the scene applies.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"アプリバージョンアップ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "新しいバージョンがあります。\nストアでアプリのアップデートを\n行ってください。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	//=========================================================================================
	// METHOD Public
	//=========================================================================================

	//---------------------------------------------------------------
	// ShowExistUpdateData
	//---------------------------------------------------------------
	public static ModalCommon ShowExistUpdateData(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// The body says a download will start, but this method starts nothing itself. Any
		// follow-up has to come from the caller or from options.closeButtonDelegate when the popup
		// is closed.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"データ更新",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "新しいデータがあります。\nダウンロードを開始します。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderVital
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderVital(int payment, int crystalCount, ModalCommonOptions options = null)
	{
		// The sub line stays at this recovery question unless the caller supplied options and
		// crystalCount is below 1.
		string controlText = "クリスタルで体力を回復させますか？";

		// When options is null, a default object is created and neither button title is set. The
		// two-button layout then shows whatever titles the default options carry.
		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			// The test compares crystalCount with 1, not with payment. With payment 5 and
			// crystalCount 3, the positive title is "回復する" and the sub keeps the question. With
			// crystalCount 0, the shortage text and the shop title are used.
			if(crystalCount < 1)
			{
				controlText = "クリスタルが足りません。";
				options.positiveButtonTitle = "ショップへ";
			}
			else
			{
				options.positiveButtonTitle = "回復する";
			}
		}

		// In the body, payment + "" turns the number into text before TextYellow wraps it, so
		// payment 5 yields "5". The highlight shows crystalCount inside a rich-text colour tag.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"体力不足",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "体力が不足しています。\nクリスタルを" + TextUtil.TextYellow(payment + "") + "個消費して\n体力を回復させることができます。",
			highlight: "所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderCondition
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderCondition(string condition, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// The condition string is placed between colour tags in the highlight line. A null
		// condition concatenates as empty, so the "条件：" label still shows with nothing after it.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"条件未達成",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "クエストに設定されている\n参加条件を満たしていません。",
			highlight: "条件：<color=#ffcc00>" + condition + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmQuestGiveup
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmQuestGiveup(ModalCommonOptions options = null)
	{
		// There is no null replacement here: the caller's options go to Show and UpdateContent as
		// they are. The two-button layout relies on those options for its button titles.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ギブアップ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギブアップするとクエストで獲得した\n<color=#ffcc00>ゴールド</color>や<color=#ffcc00>報酬</color>が全て失われます。\n本当によろしいですか？",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderCrystal
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderCrystal(ModalCommonOptions options = null)
	{
		// Unlike ShowDataRestoration, titles are assigned only in the else branch, so a caller who
		// passes no options gets the default titles.
		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";
			options.positiveButtonTitle = "ショップへ";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"クリスタル不足",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "クリスタルが不足しています。\nクリスタルはショップで\n購入することができます。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteLimit
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteLimit(string charaName = null, string sphere = null, ModalCommonOptions options = null)
	{
		// Builds the highlight text from the two optional names. Both set gives "chara\nsphere",
		// sphere alone gives "sphere", and a missing sphere gives an empty string even when
		// charaName is set.
		string text = null;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		if(sphere != null)
		{
			if(charaName != null)
			{
				text = charaName + "\n" + sphere;
			}
			else
			{
				text = sphere;
			}
		}
		else
		{
			text = string.Empty;
		}

		// The highlight argument always includes the colour tags, so it is never null. The
		// highlight slot is therefore shown even when text is empty, as a blank coloured line.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"リミット100%達成!",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      null,
			highlight: "<color=#ffcc00>" + text + "</color>",
			sub:       "スフィアを獲得しました");

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowOverOpponentFriend
	//---------------------------------------------------------------
	public static ModalCommon ShowOverOpponentFriend(
		string title,
		ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// The title comes from the caller. A null title is passed straight to Show.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			title,
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "相手のフレンド数が上限に達しているため\nフレンド申請できません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowOverMyFriend
	//---------------------------------------------------------------
	public static ModalCommon ShowOverMyFriend(
		string title,
		ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same as ShowOverOpponentFriend except for the body, which refers to the player's own
		// friend limit.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			title,
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "フレンド数が上限に達しているため\nフレンド申請できません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowNoEncount
	//---------------------------------------------------------------
	public static ModalCommon ShowNoEncount(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Single close button with body text only. The body says the target was defeated by others
		// or withdrew on timeout.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"再挑戦できません",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギフトキーパーは他のプレイヤーに\n討伐されたか、制限時間切れで撤退したため\nこれ以上戦うことは出来ません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderBP
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderBP(int payment, int crystalCount, ModalCommonOptions options = null)
	{
		// The default is an empty string, not null. With null options the sub group is therefore
		// shown with no text, because SetUpSubText hides the group only for null.
		string controlText = string.Empty;
		
		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";
			
			// As in ShowUnderVital, this checks crystalCount against 1 rather than payment. Here
			// both branches set a sub line: the shortage notice or the BP recovery question.
			if(crystalCount < 1)
			{
				controlText = "クリスタルが足りません。";
				options.positiveButtonTitle = "ショップへ";
			}
			else
			{
				controlText = "クリスタルでBPを回復させますか？";
				options.positiveButtonTitle = "回復する";
			}
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"BP不足",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "BPが不足しています。\nクリスタルを" + TextUtil.TextYellow(payment + "") + "個消費して\nBPを回復させることができます。",
			highlight: "所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowResqueRequest
	//---------------------------------------------------------------
	public static ModalCommon ShowResqueRequest(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			// The titles apply only to caller-supplied options. Default options keep their own
			// titles under the two-button layout.
			options.negativeButtonTitle = "キャンセル";
			options.positiveButtonTitle = "協力依頼";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"協力依頼",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギフトキーパー戦では\n他プレイヤーに協力を依頼することで、\n複数人で協力してバトルが行えます。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmMultiGiveup
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmMultiGiveup(ModalCommonOptions options = null)
	{
		// Passes the caller's options through unchanged, as ShowConfirmQuestGiveup does. The body
		// explains that contribution is shared by damage dealt.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ギブアップ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギブアップするとバトルが終了します。\n貢献度は与えたダメージ量に応じて配分されます。\n本当によろしいですか？",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmStrengthen
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmStrengthen(string[] charaNames, ModalCommonOptions options = null)
	{
		string charaNameText = null;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";
			options.positiveButtonTitle = "強化する";
		}

		// A null or empty array leaves charaNameText null. The highlight then becomes the bare
		// colour tags and shows as an empty line.
		if(charaNames != null && charaNames.Length > 0)
		{
			charaNameText = string.Empty;

			// Joins the names with line breaks and adds no break after the last one. ["A","B","C"]
			// becomes "A\nB\nC".
			for(int i = 0; i < charaNames.Length; i++)
			{
				charaNameText += charaNames[i];

				if(i != charaNames.Length - 1)
				{
					charaNameText += "\n";
				}
			}
		}

		// This is the only factory that uses SetUpModalChangeHighlightFont, which swaps the
		// highlight Text's font as well as setting its string.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"強化確認",
			options: options);

		((ModalCommon)modalView).SetUpModalChangeHighlightFont(
			top:       null,
			body:      "<color=#ffcc00>★3以上のキャラクター</color>が、\n素材に選択されています。\n本当に強化してよろしいですか？",
			highlight: "<color=#ffcc00>" + charaNameText + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderGoldForStrengthen
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderGoldForStrengthen(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Shares its title with ShowUnderGoldForEvolution. The two differ only in the body text.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ゴールド不足",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "強化に必要なゴールドが\n不足しています。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderGoldForEvolution
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderGoldForEvolution(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ゴールド不足",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "進化に必要なゴールドが\n不足しています。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowSoldChara
	//---------------------------------------------------------------
	public static ModalCommon ShowSoldChara(int charaCount, int gold, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Both numbers go straight into the text. For charaCount 3 and gold 1500, the body starts
		// "3体の" and the highlight shows 1500 in the colour tag before "ゴールドを".
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"お別れ完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      charaCount + "体のキャラクターとお別れしました。",
			highlight: "<color=#ffcc00>" + gold + "</color>ゴールドを\n獲得しました。",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowSoldSphere
	//---------------------------------------------------------------
	public static ModalCommon ShowSoldSphere(int gold, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same highlight format as ShowSoldChara, with a fixed body instead of a count.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"売却完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "スフィアを売却しました。",
			highlight: "<color=#ffcc00>" + gold + "</color>ゴールドを\n獲得しました。",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmCrystalGacha
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmCrystalGacha(string currentBonus = null, int payment = 5, int charaCount = 1, int crystalCount = 0, ModalCommonOptions options = null)
	{
		// The body is built before the options branch. With the defaults payment 5 and charaCount
		// 1, it shows 5 and 1 inside colour tags across two lines.
		string 
		bodyText = 
		"クリスタルを<color=#ffcc00>" + payment + 
		"</color>個消費して\nキャラクターを<color=#ffcc00>" + charaCount + 
		"</color>体獲得します。";
		// A null sub hides the sub group. It gets text only when options were supplied and
		// crystals fall short.
		string controlText = null;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			// This checks against payment: crystalCount 3 with payment 5 gives the shop title and
			// the shortage line, and crystalCount 5 gives "ガチャを引く". Note that crystalCount
			// defaults to 0, so a caller that omits it always reaches the shortage branch.
			if(crystalCount < payment)
			{
				options.positiveButtonTitle = "ショップへ";
				controlText = "クリスタルが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "ガチャを引く";
			}
		}

		// A bonus line is put in front with a blank line between. For "B", the body becomes
		// "B\n\n" followed by the cost text.
		if(currentBonus != null)
		{
			bodyText = currentBonus + "\n\n" + bodyText;
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"クリスタルガチャ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      bodyText,
			highlight: "所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmGiftGachaWithCrystal
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmGiftGachaWithCrystal(string currentBonus = null, int payment = 5, int charaCount = 1, int crystalCount = 0, ModalCommonOptions options = null)
	{
		// Same structure and defaults as ShowConfirmCrystalGacha. Only the title passed to Show
		// differs.
		string
			bodyText =
			"クリスタルを<color=#ffcc00>" + payment +
			"</color>個消費して\nキャラクターを<color=#ffcc00>" + charaCount +
			"</color>体獲得します。";
		string controlText = null;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			if(crystalCount < payment)
			{
				options.positiveButtonTitle = "ショップへ";
				controlText = "クリスタルが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "ガチャを引く";
			}
		}

		if(currentBonus != null)
		{
			bodyText = currentBonus + "\n\n" + bodyText;
		}
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ギフトガチャ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top: null,
			body: bodyText,
			highlight: "所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub: controlText);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmGiftGachaWithGold
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmGiftGachaWithGold(string currentBonus = null, int payment = 5, int charaCount = 1, int gold = 0, ModalCommonOptions options = null)
	{
		// The gold wording has no "個" counter after the amount, unlike the crystal versions.
		string
		bodyText =
		"ゴールドを<color=#ffcc00>" + payment +
		"</color>消費して\nキャラクターを<color=#ffcc00>" + charaCount +
		"</color>体獲得します。";
		string controlText = null;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			// A gold shortage points the positive button to "クエストへ" rather than the shop. The
			// comparison is against payment, as in the crystal gacha.
			if(gold < payment)
			{
				options.positiveButtonTitle = "クエストへ";
				controlText = "ゴールドが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "ガチャを引く";
			}
		}

		if(currentBonus != null)
		{
			bodyText = currentBonus + "\n\n" + bodyText;
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ギフトガチャ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      bodyText,
			highlight: "所持ゴールド：<color=#ffcc00>" + gold + "</color>",
			sub:       controlText);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmGoldGacha
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmGoldGacha(string currentBonus = null, int payment = 100, int charaCount = 1, int gold = 0, ModalCommonOptions options = null)
	{
		// Same as ShowConfirmGiftGachaWithGold apart from the title and the default payment of
		// 100.
		string
		bodyText =
		"ゴールドを<color=#ffcc00>" + payment +
		"</color>消費して\nキャラクターを<color=#ffcc00>" + charaCount +
		"</color>体獲得します。";
		string controlText = null;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			if(gold < payment)
			{
				options.positiveButtonTitle = "クエストへ";
				controlText = "ゴールドが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "ガチャを引く";
			}
		}

		if(currentBonus != null)
		{
			bodyText = currentBonus + "\n\n" + bodyText;
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ゴールドガチャ",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      bodyText,
			highlight: "所持ゴールド：<color=#ffcc00>" + gold + "</color>",
			sub:       controlText);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowGetBonus
	//---------------------------------------------------------------
	public static ModalCommon ShowGetBonus(string bonus, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// The bonus string is shown in the highlight between colour tags. A null bonus leaves only
		// the tags.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"オマケ獲得",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギフトコードを獲得しました。",
			highlight: "<color=#ffcc00>" + bonus + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowAgeVerification
	//---------------------------------------------------------------
	public static ModalCommon ShowAgeVerification(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			// Titles are set only for caller-supplied options. With default options the two-button
			// layout keeps the default titles.
			options.negativeButtonTitle = "キャンセル";
			options.positiveButtonTitle = "購入する";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"購入年齢確認",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "未成年の場合、クリスタルの購入には\nご両親の許可が必要となります。\n20歳以上もしくはご両親の許可を\n得ている場合は「購入する」を\nタップしてください。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowPurchaseFinished
	//---------------------------------------------------------------
	public static ModalCommon ShowPurchaseFinished(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Single close button with body text only.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"購入完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "購入処理が完了しました。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowPurchaseCanceled
	//---------------------------------------------------------------
	public static ModalCommon ShowPurchaseCanceled(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same layout as ShowPurchaseFinished with a cancel message.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"購入キャンセル",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "購入がキャンセルされました。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowRecoverVital
	//---------------------------------------------------------------
	public static ModalCommon ShowRecoverVital(int payment, int crystalCount, bool isFull, ModalCommonOptions options = null)
	{
		string controlText = "クリスタルで体力を回復させますか？";

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			// This checks crystalCount against payment, unlike ShowUnderVital. With payment 5,
			// crystalCount 4 gives the shop title and the shortage sub line.
			if(crystalCount < payment)
			{
				options.positiveButtonTitle = "ショップへ";
				controlText = "クリスタルが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "回復する";
			}
		}

		// The full-vital override runs after the options branch and does not depend on it. isFull
		// replaces any shortage text.
		if(isFull)
		{
			controlText = "現在の体力は満タンです。";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"体力回復",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "クリスタルを" + TextUtil.TextYellow(payment + "") + "個消費して\n体力を回復させることができます。",
			highlight: "所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		// isFull also picks the close-only layout. With isFull true and crystalCount 0, the sub
		// shows the full message, buttonGroup is hidden, and any positive title set above is never
		// seen.
		if(isFull)
		{
			((ModalCommon)modalView).SetUpCloseButton();
		}
		else
		{
			((ModalCommon)modalView).SetUp2Button();
		}

		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteRecoverVital
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteRecoverVital(string currentVitalString, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// currentVitalString is shown exactly as the caller formats it, for example "80/100",
		// inside the highlight colour tag.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"回復完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "体力が回復しました。",
			highlight: "現在の体力：<color=#ffcc00>" + currentVitalString + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowRecoverBP
	//---------------------------------------------------------------
	public static ModalCommon ShowRecoverBP(int payment, int crystalCount, bool isFull, ModalCommonOptions options = null)
	{
		// Mirrors ShowRecoverVital, with BP wording. It uses the same payment comparison, the same
		// isFull override and the same layout choice.
		string controlText = "クリスタルでBPを回復させますか？";

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			if(crystalCount < payment)
			{
				options.positiveButtonTitle = "ショップへ";
				controlText = "クリスタルが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "回復する";
			}
		}

		// Runs regardless of options, so a full BP gauge always replaces the shortage or question
		// line.
		if(isFull)
		{
			controlText = "現在のBPは満タンです。";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"BP回復",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "クリスタルを" + TextUtil.TextYellow(payment + "") + "個消費して\nBPを回復させることができます。",
			highlight: "所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		// A full gauge switches to the single close button; otherwise the two-button confirmation
		// is used.
		if(isFull)
		{
			((ModalCommon)modalView).SetUpCloseButton();
		}
		else
		{
			((ModalCommon)modalView).SetUp2Button();
		}
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteRecoverBP
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteRecoverBP(string currentBPString, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Shares its title with ShowRecoverBP, so only the body and highlight distinguish the
		// result popup from the offer.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"BP回復",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "BPが回復しました。",
			highlight: "現在のBP：<color=#ffcc00>" + currentBPString + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCharaLimit
	//---------------------------------------------------------------
	public static ModalCommon ShowCharaLimit(int payment, int extendCount, string currentCharaLimitString, int extendedLimit, int crystalCount, bool isMaxCharaLimit, ModalCommonOptions options = null)
	{
		string controlText = "キャラ枠を拡張させますか？";

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			// Shortage is judged against payment. With payment 50 and crystalCount 30, the shop
			// title and shortage text are chosen, unless isMaxCharaLimit overrides the text below.
			if(crystalCount < payment)
			{
				options.positiveButtonTitle = "ショップへ";
				controlText = "クリスタルが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "拡張する";
			}
		}

		// Reaching the maximum always replaces the sub text, whatever the crystal check chose, and
		// also selects the close-only layout further down.
		if(isMaxCharaLimit)
		{
			controlText = "これ以上拡張できません。";
		}

		// The highlight shows the current limit, then " → " and the new limit in a second colour
		// unless the limit is maxed, then the crystal count on a new line. For "80" and 85, it
		// reads 80 → 85.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"キャラクター枠拡張",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "クリスタルを<color=#ffcc00>" + payment + "</color>個消費して\nキャラ枠を<color=#ffcc00>" + extendCount + "</color>体分拡張させることができます。",
			highlight: "キャラ枠：<color=#ffcc00>" + currentCharaLimitString + "</color>" +
			(isMaxCharaLimit ? string.Empty : " → <color=#ee0000>" + extendedLimit + "</color>") +
			"\n所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		if(isMaxCharaLimit)
		{
			((ModalCommon)modalView).SetUpCloseButton();
		}
		else
		{
			((ModalCommon)modalView).SetUp2Button();
		}
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteCharaLimit
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteCharaLimit(string currentCharaLimitString, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Shares its title with ShowCharaLimit. The highlight shows the caller's limit string
		// unchanged.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"キャラクター枠拡張",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "キャラクター枠を拡張しました。",
			highlight: "現在のキャラ枠：<color=#ffcc00>" + currentCharaLimitString + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowSphereLimit
	//---------------------------------------------------------------
	public static ModalCommon ShowSphereLimit(int payment, int extendCount, string currentSphereLimitString, int extendedLimit, int crystalCount, bool isMaxSphereLimit, ModalCommonOptions options = null)
	{
		// Same flow as ShowCharaLimit, with sphere wording and the "個" counter instead of "体".
		string controlText = "スフィア枠を拡張させますか？";

		if(options == null)
		{
			options = new ModalCommonOptions();
		}
		else
		{
			options.negativeButtonTitle = "キャンセル";

			if(crystalCount < payment)
			{
				options.positiveButtonTitle = "ショップへ";
				controlText = "クリスタルが不足しています。";
			}
			else
			{
				options.positiveButtonTitle = "拡張する";
			}
		}

		// As with the character limit, the maximum flag overrides the sub text and later forces
		// the close-only layout.
		if(isMaxSphereLimit)
		{
			controlText = "これ以上拡張できません。";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"スフィア枠拡張",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "クリスタルを<color=#ffcc00>" + payment + "</color>個消費して\nスフィア枠を<color=#ffcc00>" + extendCount + "</color>個分拡張させることができます。",
			highlight: "スフィア枠：<color=#ffcc00>" + currentSphereLimitString + "</color>" +
			(isMaxSphereLimit ? string.Empty : " → <color=#ee0000>" + extendedLimit + "</color>") +
			"\n所持クリスタル：<color=#ffcc00>" + crystalCount + "</color>",
			sub:       controlText);

		if(isMaxSphereLimit)
		{
			((ModalCommon)modalView).SetUpCloseButton();
		}
		else
		{
			((ModalCommon)modalView).SetUp2Button();
		}
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteSphereLimit
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteSphereLimit(string currentSphereLimitString, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Unlike ShowCompleteCharaLimit, this uses a generic completion title rather than the
		// offer's title.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"拡張完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "スフィア枠を拡張しました。",
			highlight: "現在のスフィア枠：<color=#ffcc00>" + currentSphereLimitString + "</color>",
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmFriendRelease
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmFriendRelease(string friendName, ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Titles are always written here, as in ShowDataRestoration. The friend's name is put in a
		// colour tag at the start of the body.
		options.negativeButtonTitle = "キャンセル";
		options.positiveButtonTitle = "解除する";

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド解除",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "<color=#ffcc00>" + friendName + "</color>さんとのフレンドを解除します。\n本当によろしいですか？",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteFriendRelease
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteFriendRelease(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Single close button after a friend is removed.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド解除",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "フレンドを解除しました。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowCompleteRequestFriend
	//---------------------------------------------------------------
	public static ModalCommon ShowCompleteRequestFriend(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// The friend-search factories share this title and the single-button layout. Only the body
		// text differs.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド検索",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "フレンド申請しました。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowSearchFriendNotFound
	//---------------------------------------------------------------
	public static ModalCommon ShowSearchFriendNotFound(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same friend-search title and layout with a not-found message.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド検索",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "検索したIDのフレンドは存在しませんでした。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowSearchFriendMyID
	//---------------------------------------------------------------
	public static ModalCommon ShowSearchFriendMyID(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same friend-search title and layout with a message about searching for one's own ID.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド検索",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "自分のIDは検索できません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowSearchFriendEmptyID
	//---------------------------------------------------------------
	public static ModalCommon ShowSearchFriendEmptyID(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same friend-search title and layout, asking for an ID to be entered.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド検索",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ユーザーIDを入力してください。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowApproveFriendLimit
	//---------------------------------------------------------------
	public static ModalCommon ShowApproveFriendLimit(ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Single close button shown when approving a request would exceed the friend limit.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"フレンド上限",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "フレンド数が上限に達しているため\n承認できません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowConfirmExternalSite
	//---------------------------------------------------------------
	public static ModalCommon ShowConfirmExternalSite(
		string title,
		ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Titles are always set, so the caller's options cannot change them, although a close
		// callback in those options is still taken by UpdateContent.
		options.negativeButtonTitle = "キャンセル";
		options.positiveButtonTitle = "OK";

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			title,
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:	   null,
			body:      "外部サイトに遷移します。\nよろしいですか？",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUp2Button();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowCompletePurchaseGift
	//---------------------------------------------------------------
	public static ModalCommon ShowCompletePurchaseGift(
		ModalCommonOptions options = null)
	{
		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Body only, with a close button. The body tells the player where to find the purchased
		// gift code.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"ギフト購入完了",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギフトの購入が確認されました。\nギフト一覧の獲得ギフトより購入した\n商品のギフトコードを確認してください。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowGiftErrorSameFriend
	//---------------------------------------------------------------
	public static ModalCommon ShowGiftErrorSameFriend(ModalCommonOptions options = null)
	{
		// Same preamble as ShowMaintenance, so an EventSystem must exist in the scene.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// This is the only factory that uses SetUpModalChangeSubFontSize. It fills the sub line
		// and sets its font size to 22.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"送付エラー",
			options: options);

		((ModalCommon)modalView).SetUpModalChangeSubFontSize(
			top:       null,
			body:      "同じフレンドには1日1回しか\nギフトを贈ることができません。",
			highlight: null,
			sub:       "※送付回数は午前5時にリセットされます。");

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowGiftErrorExpired
	//---------------------------------------------------------------
	public static ModalCommon ShowGiftErrorExpired(
		ModalCommonOptions options = null)
	{
		// Same preamble and single-button layout as the other gift-send errors. Only the body
		// differs.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"送付エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "有効期限が切れているため\nギフトを贈ることができません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowGiftErrorGiftCode
	//---------------------------------------------------------------
	public static ModalCommon ShowGiftErrorGiftCode(
		ModalCommonOptions options = null)
	{
		// Same preamble and layout as the other gift-send errors, with a gift-code message.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"送付エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギフトコードを利用したギフトは\n贈ることができません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowRegistError
	//---------------------------------------------------------------
	public static ModalCommon ShowRegistError(ModalCommonOptions options = null)
	{
		// Registration error with the preamble and body text only.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Shares its title with ShowSurrogateError.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"登録エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "登録しようとした内容に\nNGワードが含まれているため登録できません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowSurrogateError
	//---------------------------------------------------------------
	public static ModalCommon ShowSurrogateError(ModalCommonOptions options = null)
	{
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;

		if(options == null)
		{
			options = new ModalCommonOptions();
		}

		// Same title and layout as ShowRegistError, with a message about characters that cannot be
		// entered.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"登録エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "入力できない文字がが含まれているため\n登録できません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowInputEmptyUserName
	//---------------------------------------------------------------
	public static ModalCommon ShowInputEmptyUserName(ModalCommonOptions options = null)
	{
		// The options are not replaced when null. This and the following error factories pass the
		// caller's options straight through.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ユーザー名が入力されていません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowOverMaxStaminaStartQuest
	//---------------------------------------------------------------
	public static ModalCommon ShowOverMaxStaminaStartQuest(ModalCommonOptions options = null)
	{
		// Single close button. The body refuses quests above the player's own maximum vital.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "自分の本来の最大体力を超える\nクエストには挑むことが出来ません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowHeldOutOfPeriodQuest
	//---------------------------------------------------------------
	public static ModalCommon ShowHeldOutOfPeriodQuest(ModalCommonOptions options = null)
	{
		// Single close button, shown when a held-out quest's period has ended.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "対象クエストの開催期間が終了したため\n再開することができません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowShareSettingError
	//---------------------------------------------------------------
	public static ModalCommon ShowShareSettingError(
		Constants.ShareTypeNum type,
		ModalCommonOptions     options = null)
	{
		string text = string.Empty;

		// Maps each share type to its message. Any other value leaves the empty string, which is
		// not null, so the body group is shown with no text.
		if(type == Constants.ShareTypeNum.TWITTER)
		{
			text = "ツイートする場合はTwitter公式アプリを\nインストールしてください。";
		}
		else if(type == Constants.ShareTypeNum.LINE)
		{
			text = "シェアする場合はLINE公式アプリを\nインストールしてください。";
		}
		else if(type == Constants.ShareTypeNum.MAIL)
		{
			text = "メールが未設定です。\n端末のメール設定をご確認ください。";
		}

		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      text,
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderCouponStockForGiftGacha
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderCouponStockForGiftGacha(ModalCommonOptions options = null)
	{
		// Single close button, shown when gift codes for the gift gacha are out of stock.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "ギフトコードの在庫がなくなったため\nこれ以上ギフトガチャを引くことは出来ません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowUnderRankForMultiPlay
	//---------------------------------------------------------------
	public static ModalCommon ShowUnderRankForMultiPlay(ModalCommonOptions options = null)
	{
		// The rank value is part of the fixed body text; no value is passed in.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "マルチプレイはプレイヤーランクが\n10になると開放されます。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowOutsideOfMultiPlay
	//---------------------------------------------------------------
	public static ModalCommon ShowOutsideOfMultiPlay(ModalCommonOptions options = null)
	{
		// Single close button with a short not-running message.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "現在開催されておりません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowNoMorePurchaseCrystal
	//---------------------------------------------------------------
	public static ModalCommon ShowNoMorePurchaseCrystal(ModalCommonOptions options = null)
	{
		// Single close button, shown when no more crystals can be purchased.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "これ以上クリスタルを購入することは\n出来ません。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowDateUpdate
	//---------------------------------------------------------------
	public static ModalCommon ShowDateUpdate(ModalCommonOptions options = null)
	{
		// Same preamble as ShowMaintenance, but without the null-options replacement.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"日付更新",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "日付が切り替わりました。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowMasterUpdateCheck
	//---------------------------------------------------------------
	public static ModalCommon ShowMasterUpdateCheck(ModalCommonOptions options = null)
	{
		// The body says the game returns to the title screen. This method only shows the popup, so
		// the return has to be done by the caller or through the close callback.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"データ更新",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      "データの更新があるため、一度タイトルに戻ります。",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowDoNotFindGameObject
	//---------------------------------------------------------------
	public static ModalCommon ShowDoNotFindGameObject(
		string name, ModalCommonOptions options = null)
	{
		// The name goes before a line break. A null name concatenates as empty, so the body starts
		// with the line break.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"エラー！",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      name + "\nが見つかりません！！",
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//---------------------------------------------------------------
	// ShowNetworkError
	//---------------------------------------------------------------
	public static ModalCommon ShowNetworkError(
		string message, ModalCommonOptions options = null)
	{
		// Same loading-stop and EventSystem preamble before a network error is shown.
		NowLoading.StopImmediate();

		GameObject.FindObjectOfType<UnityEngine.EventSystems.EventSystem>().enabled = true;
		// The message becomes the body as given. A null message hides the body group, leaving only
		// the title and the close button.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			"通信エラー！",
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      message,
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}
	
	//---------------------------------------------------------------
	// ShowSimple
	//---------------------------------------------------------------
	public static ModalCommon ShowSimple(
		string title, string message, ModalCommonOptions options = null)
	{
		// A general one-button popup with a caller-chosen title and body. A null message hides the
		// body group, as in ShowNetworkError.
		ModalBase modalView = ModalBase.Show(
			"ModalCommon",
			title,
			options: options);

		((ModalCommon)modalView).SetUpModel(
			top:       null,
			body:      message,
			highlight: null,
			sub:       null);

		((ModalCommon)modalView).SetUpCloseButton();
		((ModalCommon)modalView).UpdateContent(options: options);

		CoroutineCommon.CallWaitForOneFrame(
			() => { ((ModalCommon)modalView).OpenTransition(); });

		return (ModalCommon)modalView;
	}

	//=========================================================================================
	// METHOD Private
	//=========================================================================================
	//---------------------------------------------------------------
	// UpdateContent
	//---------------------------------------------------------------
	private void UpdateContent(ModalCommonOptions options = null)
	{
		// Overwrites the stored callback only when options carries one. Otherwise any callback
		// already in the field is kept. Every factory calls this after the layout is chosen and
		// before the open transition is queued.
		if(options != null && options.closeButtonDelegate != null)
		{
			this.closeButtonDelegate = options.closeButtonDelegate;
		}
	}

	//---------------------------------------------------------------
	// OnClickCloseButton
	//---------------------------------------------------------------
	public void OnClickCloseButton()
	{
		// The close sound plays first, in both branches.
		SoundManager.PlaySE(SeNum.UI_POPUP_CLOSE);

		// useAutoClose comes from ModalBase. When it is true, the stored callback, which may be
		// null, is handed to CloseTransition. When it is false, this method does not call
		// CloseTransition, so closing is left to the callback.
		if(this.useAutoClose == true)
		{
			CloseTransition(closeButtonDelegate);
		}
		else
		{
			// Without this check a popup with no stored callback would throw
			// NullReferenceException on click when auto-close is off.
			if(this.closeButtonDelegate != null)
			{
				this.closeButtonDelegate();
			}
		}
	}

	//---------------------------------------------------------------
	// SetUpModel
	//---------------------------------------------------------------
	private void SetUpModel(
		string top       = null,
		string body      = null,
		string highlight = null,
		string sub       = null)
	{
		// Each slot follows the same rule: null hides its group, and any other string, including
		// an empty one, shows the group with that text. SetUpModel(body: "x") shows only the body.
		this.SetUpTopText (text:      top);
		this.SetUpBodyText(text:      body);
		this.SetUpHighlightText(text: highlight);
		this.SetUpSubText (text:      sub);
	}

	//---------------------------------------------------------------
	// SetUpModalChangeTopFont
	//---------------------------------------------------------------
	private void SetUpModalChangeTopFont(
		string top       = null,
		string body      = null,
		string highlight = null,
		string sub       = null)
	{
		// Same as SetUpModel except that the top text also gets its font swapped.
		this.SetUpTopTextChangeFont(text:      top);
		this.SetUpBodyText(text:      body);
		this.SetUpHighlightText(text:      highlight);
		this.SetUpSubText(text:      sub);
	}

	//---------------------------------------------------------------
	// SetUpModalChangeHighlightFont
	//---------------------------------------------------------------
	private void SetUpModalChangeHighlightFont(
		string top       = null,
		string body      = null,
		string highlight = null,
		string sub       = null)
	{
		// Same as SetUpModel except that the highlight text also gets its font swapped. Used by
		// ShowConfirmStrengthen.
		this.SetUpTopText(          text:      top);
		this.SetUpBodyText(         text:      body);
		this.SetUpHighlightTextChangedFont(text:      highlight);
		this.SetUpSubText(          text:      sub);
	}

	//---------------------------------------------------------------
	// SetUpModalChangeSubFontSize
	//---------------------------------------------------------------
	private void SetUpModalChangeSubFontSize(
		string top       = null,
		string body      = null,
		string highlight = null,
		string sub       = null)
	{
		// Same as SetUpModel except that the sub text's size is forced. Used by
		// ShowGiftErrorSameFriend.
		this.SetUpTopText(                 text:      top);
		this.SetUpBodyText(                text:      body);
		this.SetUpHighlightText(           text:      highlight);
		this.SetUpSubTextChangedFontSize(  text:      sub);
	}
	
	//---------------------------------------------------------------
	// SetUpTopText
	//---------------------------------------------------------------
	private void SetUpTopText(string text = null)
	{
		// The null guard is only in the hide branch. Showing text needs topTextGroup assigned in
		// the inspector, or the next line throws.
		if(text != null)
		{
			this.topTextGroup.SetActive(true);
			// The child must be named "TextTop" and carry a Text component.
			this.topTextGroup.FindGameObject("TextTop").GetComponent<Text>().text = text;
		}
		else
		{
			if(this.topTextGroup != null)
			{
				this.topTextGroup.SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------
	// SetUpTopTextChangeFont
	//---------------------------------------------------------------
	private void SetUpTopTextChangeFont(string text = null)
	{
		if(text != null)
		{
			this.topTextGroup.SetActive(true);
			Text tText = this.topTextGroup.FindGameObject("TextTop").GetComponent<Text>();
			tText.text = text;
			// Loads the font from Resources on each call. The as cast yields null if the asset is
			// missing or is not a Font, and that null is assigned to the Text.
			tText.font = Resources.Load("Fonts/FOT-KurokaneStd-EB") as Font;
		}
		else
		{
			if(this.topTextGroup != null)
			{
				this.topTextGroup.SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------
	// SetUpBodyText
	//---------------------------------------------------------------
	private void SetUpBodyText(string text = null)
	{
		if(text != null)
		{
			// bodyText is inherited. Its GameObject is activated before the string is written, and
			// only the hide branch checks it for null.
			this.bodyText.gameObject.SetActive(true);
			this.bodyText.text = text;
		}
		else
		{
			if(this.bodyText != null)
			{
				this.bodyText.gameObject.SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------
	// SetUpHighlightText
	//---------------------------------------------------------------
	private void SetUpHighlightText(string text = null)
	{
		if(text != null)
		{
			this.highlight.gameObject.SetActive(true);
			// transform.FindChild searches direct children only. If no child named "Text" exists,
			// it returns null and GetComponent throws.
			this.highlight.transform.FindChild("Text").GetComponent<Text>().text = text;
		}
		else
		{
			if(this.highlight != null)
			{
				this.highlight.gameObject.SetActive(false);
			}
		}
	}
	
	//---------------------------------------------------------------
	// SetUpHighlightTextChangedFont
	//---------------------------------------------------------------
	private void SetUpHighlightTextChangedFont(string text = null)
	{
		if(text != null)
		{
			this.highlight.gameObject.SetActive(true);
			Text tHighlight = this.highlight.transform.FindChild("Text").GetComponent<Text>();
			tHighlight.text = text;
			// Same Resources font swap as SetUpTopTextChangeFont, applied to the highlight's child
			// Text. Nothing in this class sets the font back.
			tHighlight.font = Resources.Load("Fonts/FOT-KurokaneStd-EB") as Font;
		}
		else
		{
			if(this.highlight != null)
			{
				this.highlight.gameObject.SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------
	// SetUpSubText
	//---------------------------------------------------------------
	private void SetUpSubText(string text = null)
	{
		if(text != null)
		{
			this.subTextGroup.SetActive(true);
			// The child must be named "TextSub". SetUpSubTextChangedFontSize and SetUpNoButton
			// look up the same child.
			this.subTextGroup.FindGameObject("TextSub").GetComponent<Text>().text = text;
		}
		else
		{
			if(this.subTextGroup != null)
			{
				this.subTextGroup.SetActive(false);
			}
		}
	}
	
	//---------------------------------------------------------------
	// SetUpSubTextChangedFontSize
	//---------------------------------------------------------------
	private void SetUpSubTextChangedFontSize(string text = null)
	{
		if(text != null)
		{
			this.subTextGroup.SetActive(true);
			Text tsubTextGroup = this.subTextGroup.FindGameObject("TextSub").GetComponent<Text>();
			tsubTextGroup.text     = text;
			// Sets a fixed size of 22. SetUpSubText never resets the size, so the change stays on
			// this Text component.
			tsubTextGroup.fontSize = 22;
		}
		else
		{
			if(this.subTextGroup != null)
			{
				this.subTextGroup.SetActive(false);
			}
		}
	}

	//---------------------------------------------------------------
	// SetUp2Button
	//---------------------------------------------------------------
	private void SetUp2Button()
	{
		// Hides only the close group. buttonGroup is left as it is and is shown only if already
		// active.
		buttonCloseGroup.SetActive(false);
	}

	//---------------------------------------------------------------
	// SetUpCloseButton
	//---------------------------------------------------------------
	private void SetUpCloseButton()
	{
		// Hides only the two-button group. The close group is left as it is, so it shows only if
		// already active.
		this.buttonGroup.SetActive(false);
	}

	//---------------------------------------------------------------
	// SetUpNoButton
	//---------------------------------------------------------------
	private void SetUpNoButton()
	{
		// Hides both groups, so this layout has no buttons.
		this.buttonGroup.SetActive(false);
		this.buttonCloseGroup.SetActive(false);

		// The sub group is activated with an empty string, so it stays visible with no text rather
		// than being hidden.
		this.subTextGroup.SetActive(true);
		this.subTextGroup.FindGameObject("TextSub").GetComponent<Text>().text = string.Empty;
	}
}
