/*
 * Runs the paid crystal shop screen. Init gives the crystal product list to a PurchaseManager. Its
 * init callback fills the table or shows a connection error, and its result callback shows a
 * finished or canceled modal. A purchase runs from a cell press through OnClickPurchase and an
 * age-verification modal to Buy. purchaseInProgress blocks further purchases until a result modal
 * is closed, and purchaseCode keeps the bought code until the payment is logged.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 課金ちゃらちゃらスクリプト </summary>
public class ShopCrystal : CanvasBase
{
	private PurchaseManager purchaseManager;
	private string purchaseCode;
	/// <summary>
	/// Set just before Buy and cleared only by the close button of the finished or canceled modal,
	/// so taps during a purchase are ignored.
	/// </summary>
	private bool purchaseInProgress;

	private ShopCrystalTableViewController tableView;

	protected override void Awake()
	{
		base.Awake();
		tableView = transform.FindChild("Mask/RootObject/TableView").gameObject.GetComponent<ShopCrystalTableViewController>();
		tableView.LockScroll(1);
	}

	public override void Init()
	{
		purchaseManager = new PurchaseManager();
		// The product list and ListTimeAt come from the crystal shop response held in DataManager,
		// so that response must be loaded before Init runs.
		purchaseManager.InitPurchasingBuilder(
			this,
			DataManager.ProductGetCrystalShopResponse.ProductList,
			DataManager.ProductGetCrystalShopResponse.ListTimeAt,
			PurchaseInitCallback,
			PurchaseResultCallback
			);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		purchaseManager.FinalPurchasingBuilder();
	}

	protected override void Start()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();
	}

	public override void ScrollLock()
	{
		if (tableView != null)
		{
			tableView.LockScroll(1);
		}
	}

	public override void ScrollUnlock()
	{
		if (tableView != null)
		{
			tableView.UnlockScroll();
		}
	}

	private void ReloadData()
	{
		// Requests the crystal products. If the reply already showed a dialog, the table keeps its
		// old rows; otherwise it is rebuilt from DataManager.
		var proccedure = new Procedures(this, true);
		proccedure.DorrotoGiftProductGetRequest((Message m) =>
		{
			if (m.IsShowDialog)
			{
				return;
			}
			if (tableView != null)
			{
				tableView.LoadData();
			}
		}, "crystal");
	}


	/// <summary>
	/// 「結晶とは」ボタンが押されたときの処理
	/// </summary>
	public void OnClickContent()
	{
		SoundManager.PlaySE(SeNum.UI_TAP);
		ModalCrystalContent.Show(new ModalCrystalContentOptions()
		{
			purchaseNum = DataManager.UserLookupResponse.PurchasedCrystalCount,
			freeNum = DataManager.UserLookupResponse.FreeCrystalCount
		});
	}

	/// <summary>
	/// 購入ボタンが押されたときの処理
	/// </summary>
	public void OnClickPurchase(string productCode)
	{
		if (purchaseInProgress)
		{
			return;
		}
		// A product code the PurchaseManager doesn't know is dropped without any message.
		if (!purchaseManager.IsExistProductCode(productCode))
		{
			return;
		}
		// At the crystal limit, a notice replaces the purchase.
		if (DataManager.UserLookupResponse.IsCrystalMax)
		{
			ModalCommon.ShowNoMorePurchaseCrystal(null);
			return;
		}
		SoundManager.PlaySE(SeNum.UI_TAP);
		ModalCommon modal = null;
		// useAutoClose is false, so the buttons close the modal themselves. Declining shows a
		// canceled notice, and closing that notice closes this modal. Accepting closes the modal
		// and then buys.
		modal = ModalCommon.ShowAgeVerification(new ModalCommonOptions()
		{
			useAutoClose = false,
			negativeButtonDelegate = () => ModalCommon.ShowPurchaseCanceled(new ModalCommonOptions()
			{
				closeButtonDelegate = () => modal.CloseTransition(() => { })
			}),
			positiveButtonDelegate = () => modal.CloseTransition(() =>
			{
				// The flag goes up before Buy, so further taps are ignored while the store runs.
				purchaseInProgress = true;
				purchaseManager.Buy(productCode);
				purchaseCode = productCode;
			})
		});
	}

	/// <summary>
	/// 収支報告ボタンが押されたときの処理
	/// </summary>
	public void OnClickSettlement()
	{
	}

	/// <summary>
	/// 特定商取引法ボタンが押されたときの処理
	/// </summary>
	public void OnClickCommercial()
	{
		ModalWebView.Show(
			"特定商取引法",
			new ModalWebViewOptions()
			{
				url = "http://www.shop-info.example/trade/index.html"
			});
	}


	/// <summary>
	/// IAP初期化時のコールバック
	/// </summary>
	/// <param name="isError">エラーかどうかのフラグ</param>
	public void PurchaseInitCallback(bool isError)
	{
		// The network error's close button loads the Title scene, so the table is never filled.
		if (isError)
		{
			ShowModalConnectError();
			return;
		}
		if (tableView != null)
		{
			tableView.LoadData();
		}
	}

	/// <summary>
	/// 購入ボタンを押して購入した時のコールバック
	/// </summary>
	public void PurchaseResultCallback(int responseCode)
	{
		// Zero means success; any other code shows the canceled modal.
		if (responseCode != 0)
		{
			ShowModalPurchaseCanceled();
			return;
		}
		ShowModalPurchaseFinished();
	}

	/// <summary>
	/// 購入完了時のモーダル（共通化）を表示させる
	/// </summary>
	private void ShowModalPurchaseFinished()
	{
		//以下の送信コマンドが通る前にアプリ終了した場合損失する
		ModalCommon.ShowPurchaseFinished(new ModalCommonOptions()
		{
			closeButtonDelegate = () =>
			{
				// Cleared only on close, so no purchase can start while this modal is shown.
				purchaseInProgress = false;
				if (navigationScript != null)
				{
					navigationScript.UpdatePlayerStatus(); //忘れると、リアルタイムにステータスが更新されない
					ReloadData();
				}

				//購入完了ログ送信
				if (purchaseCode != null)
				{
					// Logs the name and price looked up by the remembered code, then clears it so
					// the purchase is logged once.
					TrackLog.SendPayment(DataManager.ProductGetCrystalShopResponse.GetProductNameFromCode(purchaseCode), DataManager.ProductGetCrystalShopResponse.GetProductPriceFromCode(purchaseCode));
					purchaseCode = null;
				}
			}
		});
	}

	/// <summary>
	/// 購入中止時のモーダル（共通化）を表示させる
	/// </summary>
	private void ShowModalPurchaseCanceled()
	{
		ModalCommon.ShowPurchaseCanceled(new ModalCommonOptions()
		{
			closeButtonDelegate = () => purchaseInProgress = false
		});
	}

	/// <summary>
	/// IAP通信失敗時のモーダル（共通化）を表示させる
	/// </summary>
	private void ShowModalConnectError()
	{
		// The store name is put in front only on Android and iPhone; other platforms get the bare
		// text.
		string platformText = "接続できませんでした。\nしばらく経ってから再接続お願いします。";
		if (Application.platform == RuntimePlatform.Android)
		{
			platformText = "GooglePlayへ" + platformText;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			platformText = "App Storeへ" + platformText;
		}

		ModalCommon.ShowNetworkError(platformText,
			new ModalCommonOptions() { closeButtonDelegate = () => ComUtil.SceneLoad("Title") });
	}

}
