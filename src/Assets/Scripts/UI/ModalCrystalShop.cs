/*
 * Runs the crystal store. Show opens the prefab and calls UpdateContent, which locks the product
 * table's scroll until the open transition ends and creates a PurchaseManager with the product
 * list from DataManager. The manager reports back through PurchaseInitCallback, which loads the
 * table or shows a store connection error. It also reports through PurchaseResultCallback, which
 * shows a finished or cancelled modal. purchaseInProgress blocks new taps from the moment Buy is
 * called until the user closes either result modal.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
public class ModalCrystalShop : ModalBase
{
	/// <summary>
	/// Created in UpdateContent, and OnDestroy calls into it, so UpdateContent must have run before
	/// the modal is destroyed.
	/// </summary>
	private PurchaseManager purchaseManager;
	private bool purchaseInProgress;
	private BattleCrystalShopTableViewController tableView;
	/// <summary>
	/// Code of the pending purchase, kept until the finished modal reports the payment and then
	/// cleared.
	/// </summary>
	private string purchaseCode = null;

	// --------------------------------------------------
	// 初期化
	
	public static ModalCrystalShop Show(ModalBaseOptions options = null)
	{
		ModalBase modal_view =
		    ModalBase.Show("ModalCrystalShop", "クリスタル購入", null, options);

		var modal_crystal_shop_view = (ModalCrystalShop)modal_view;
		// Show starts no transition itself here; UpdateContent starts it.
		modal_crystal_shop_view.UpdateContent(options);
		return modal_crystal_shop_view;
	}
	
	public void OnDestroy()
	{
		purchaseManager.FinalPurchasingBuilder();
	}

	public void UpdateContent(ModalBaseOptions options = null)
	{
		tableView = GameObjectHelper.FindDeep(transform, "TableView").gameObject.GetComponent<BattleCrystalShopTableViewController>();
		// Scroll stays locked through the open transition, and the transition's completion
		// callback unlocks it.
		tableView.LockScroll(1f);
		CoroutineCommon.CallWaitForOneFrame(() =>
			{
				OpenTransition(() =>
					{ tableView.UnlockScroll(); });
			});
		
		// 商品データを初期化
		purchaseManager = new PurchaseManager();
		purchaseManager.InitPurchasingBuilder(this, DataManager.ProductGetCrystalShopResponse.ProductList,
			DataManager.ProductGetCrystalShopResponse.ListTimeAt, PurchaseInitCallback, PurchaseResultCallback);
	}
	
	private void ReloadData()
	{
		var procedures = new Procedures(this, true);
		// Requests the crystal products again and reloads the table afterwards. When the response
		// has shown a dialog, it returns without reloading.
		procedures.DorrotoGiftProductGetRequest(new Message.DoneRequest((m) =>
			{
				if (m.IsShowDialog) {
					return;
				}
				if (tableView != null) {
					// リスト再取得
					tableView.LoadData();
				}
			}), "crystal");
	}

	// --------------------------------------------------
	// ボタンアクション

	// 購入開始
	public void OnClickPurchase(string productCode)
	{
		// Taps are ignored while a purchase runs, and for codes the manager does not know.
		if (purchaseInProgress) return;
		if (!purchaseManager.IsExistProductCode(productCode)) return;
		
		SoundManager.PlaySE(SeNum.UI_TAP);

		// modal is declared before the call so that both delegates, which run later, can close the
		// age verification modal.
		ModalCommon modal = null;
		// useAutoClose false keeps the age modal open until a delegate closes it. Declining shows
		// a cancelled notice, and that notice's close button closes the age modal.
		modal = ModalCommon.ShowAgeVerification(new ModalCommonOptions
			{
				useAutoClose = false,
				negativeButtonDelegate = () =>
				{
					ModalCommon.ShowPurchaseCanceled(new ModalCommonOptions
						{
							closeButtonDelegate = () =>
							{
								modal.CloseTransition(() => { });
							},
						});
				},
				positiveButtonDelegate = () =>
				{
					// The purchase starts only once the age modal has finished closing, and the
					// flag is set before Buy.
					modal.CloseTransition(() =>
						{
							purchaseInProgress = true;
							purchaseManager.Buy(productCode);
							purchaseCode = productCode;
						});
				},
			});
	}

	// --------------------------------------------------
	// 購入コールバック

	// 商品データ取得等の初期化完了通知
	public void PurchaseInitCallback(bool isError)
	{
		if (isError)
		{
			ShowModalConnectError();
		}
		else
		{
			if(tableView != null){
				tableView.LoadData();
			}
		}
	}

	// 購入処理結果
	public void PurchaseResultCallback(int responseCode)
	{
		// Any nonzero code is treated as cancelled, and 0 as success.
		if (responseCode != 0)
		{
			ShowModalPurchaseCanceled();
		}
		else
		{
			ShowModalPurchaseFinished();
		}
	}

	private void ShowModalPurchaseFinished()
	{
		ModalCommon.ShowPurchaseFinished(new ModalCommonOptions
			{
				closeButtonDelegate = () =>
				{
			        // Closing the finished modal clears the flag and reloads the products. It then
			        // reports the payment once, looking up the name and price by the stored code.
			        purchaseInProgress = false;
			        ReloadData();
					if (purchaseCode != null) {
						TrackLog.SendPayment(DataManager.ProductGetLimitedShopResponse.GetProductNameFromCode(purchaseCode),
						                     DataManager.ProductGetLimitedShopResponse.GetProductPriceFromCode(purchaseCode));
						purchaseCode = null;
					}
				},
			});
	}
	
	private void ShowModalPurchaseCanceled()
	{
		ModalCommon.ShowPurchaseCanceled(new ModalCommonOptions
			{
				closeButtonDelegate = () =>
				{
			        // Only clears the flag, with no reload or payment report.
			        purchaseInProgress = false;
				},
			});
	}
	
	private void ShowModalConnectError()
	{
		var error_string = "接続できませんでした。\nしばらく経ってから再接続お願いします。";
		// Prefixes the store name by platform, and other platforms get the bare message. Closing
		// the error returns to the Title scene.
		if (Application.platform == RuntimePlatform.Android){
		    error_string = "GooglePlayへ" + error_string;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer){
		    error_string = "App Storeへ" + error_string;
		}
		ModalCommon.ShowNetworkError(error_string,
			new ModalCommonOptions
			{
				closeButtonDelegate = () =>
				{
				    ComUtil.SceneLoad("Title");
				},
			});
	}
}
