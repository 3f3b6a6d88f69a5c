/*
 * Runs the limited-item shop, where each product is bought either with gold or through the app
 * store. Init sets up a PurchaseManager with the limited product list. Its init callback fills the
 * table, and its result callback ends store purchases. A cell press arrives as PurchaseAtGold or
 * PurchaseAtMoney according to the product's account type. Both paths set purchaseInProgress and
 * end in the same finished modal. Closing that modal clears the flag, refreshes status and badges,
 * and reloads the list.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using Dorroto.PriveFenClient.Sdk.Net;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 季節アイテムスクリプト </summary>
public class ShopLimited : CanvasBase
{
	private PurchaseManager purchaseManager;
	private bool purchaseInProgress;
	private ShopLimitedTableViewController tableView;

	/// <summary>
	/// Set only by a store purchase. The finished modal sends the payment log for it and then
	/// clears it.
	/// </summary>
	private string purchaseCode;  //購入コードの控え場所

	protected override void Awake()
	{
		base.Awake();
		tableView = transform.FindChild("Mask/RootObject/TableView").gameObject.GetComponent<ShopLimitedTableViewController>();
		tableView.LockScroll(1);
	}

	public override void Init()
	{
		//IAPの初期化
		purchaseManager = new PurchaseManager();
		purchaseManager.InitPurchasingBuilder(
			this,
			DataManager.ProductGetLimitedShopResponse.ProductList,
			DataManager.ProductGetLimitedShopResponse.ListTimeAt,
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
		// Requests the limited products; the table is rebuilt only if the reply didn't already
		// show a dialog.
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
		}, "limited");
	}


	/// <summary>
	/// IAP初期化時のコールバック
	/// </summary>
	/// <param name="isError">エラーかどうかのフラグ</param>
	public void PurchaseInitCallback(bool isError)
	{
		// A failed setup shows a network error whose close loads the Title scene.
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
		// Called for store purchases: zero means success, and anything else shows the canceled
		// modal.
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
				purchaseInProgress = false;
				if (navigationScript != null)
				{
					navigationScript.UpdatePlayerStatus(); //忘れると、リアルタイムにステータスが更新されない
					// Badges are refreshed after the status update and before the list reloads.
					navigationScript.UpdateBadgeDisplay(); //ステータスが更新されていて
					ReloadData();
				}

				//購入完了ログ送信
				if (purchaseCode != null)
				{
					// Gold purchases leave purchaseCode null, so only store purchases are logged
					// here.
					TrackLog.SendPayment(DataManager.ProductGetLimitedShopResponse.GetProductNameFromCode(purchaseCode), DataManager.ProductGetLimitedShopResponse.GetProductPriceFromCode(purchaseCode));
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
		// Puts the store name in front only on Android and iPhone.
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


	/// <summary>
	/// キャラ変換権(金)で購入したときの処理
	/// </summary>
	public void PurchaseAtGold(Product_TableJson product)
	{
		// Presses are ignored while a purchase runs. Whether gold is short is fixed before the
		// modal opens. For example, 300 gold against a price of 500 makes it short, and accepting
		// then calls OnTappedButtonQuest instead of buying.
		if (purchaseInProgress)
		{
			return;
		}

		//金の所持数が価格より小さい場合は、コーナー受付に飛ばす
		bool isUnderGold = (DataManager.UserLookupResponse.GoldCount < product.price);

		ModalConfirmLimitedShop modal = null;
		modal = ModalConfirmLimitedShop.Show(product.name, new ModalConfirmLimitedShopOptions
		{
			useAutoClose = false,
			shopType = Constants.LimitedShopTypeNum.GOLD,
			productData = product,
			possession = DataManager.UserLookupResponse.GoldCount,
			negativeButtonDelegate = () =>
			{
				modal.CloseTransition(() => { });
			},
			positiveButtonDelegate = () =>
			{
				modal.CloseTransition(() =>
				{
					if (isUnderGold)
					{
						if (navigationScript != null)
						{
							//ショップアイテム画面を短時間で通過してしまうので、遷移先の画面によって遷移しないかも
							navigationScript.OnTappedButtonQuest();
						}
					}
					else
					{
						purchaseInProgress = true; //処理中とする

						// Buys with gold through the server, sending the product code and
						// ListTimeAt. On error nothing more happens here.
						new PurchaseAtGoldProcedures(this).Add(product.iap_code, DataManager.ProductGetLimitedShopResponse.ListTimeAt).Start((List<Message> messageList, bool IsError) =>
						{
							if (IsError) { return; }

							//シリアルコードの受け渡しはしない
							purchaseCode = null;
							ShowModalPurchaseFinished();

						});
					}
				});
			}
		});
	}

	/// <summary>
	/// キャラ変換権(円)で購入したときの処理
	/// </summary>
	public void PurchaseAtMoney(Product_TableJson product)
	{
		if (purchaseInProgress)
		{
			return;
		}

		if (!purchaseManager.IsExistProductCode(product.iap_code))
		{
			return;
		}
		SoundManager.PlaySE(SeNum.UI_TAP);
		ModalCommon modalAgeVerification = null;
		// A store purchase has two steps: age verification, then a confirmation with no possession
		// count. Only accepting both reaches Buy.
		modalAgeVerification = ModalCommon.ShowAgeVerification(new ModalCommonOptions()
		{
			useAutoClose = false,
			negativeButtonDelegate = () => ModalCommon.ShowPurchaseCanceled(new ModalCommonOptions()
			{
				closeButtonDelegate = () => modalAgeVerification.CloseTransition(() => { })
			}),
			positiveButtonDelegate = () => modalAgeVerification.CloseTransition(() =>
			{
				ModalConfirmLimitedShop modal = null;
				modal = ModalConfirmLimitedShop.Show(product.name, new ModalConfirmLimitedShopOptions
				{
					useAutoClose = false,
					shopType = Constants.LimitedShopTypeNum.YEN,
					productData = product,
					possession = null,
					negativeButtonDelegate = () =>
					{
						modal.CloseTransition(() => { });
					},
					positiveButtonDelegate = () =>
					{
						modal.CloseTransition(() =>
						{
							// The flag goes up before Buy, so presses are ignored until a result
							// modal closes.
							purchaseInProgress = true; //処理中とする
							purchaseManager.Buy(product.iap_code);
							purchaseCode = product.iap_code;
						});
					}
				});
			})
		});

	}

}
