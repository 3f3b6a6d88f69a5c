/*
 * Wraps in-app purchasing. InitPurchasingBuilder stores the product list, the server time and two
 * callbacks, then starts a coroutine that registers the products with the store helper and waits
 * until the helper reports it is initialized. A finished store purchase arrives in a result
 * handler, which sends the receipt to the server with the stored time and reports a numeric code
 * through the purchase callback: 0 on success, 6 when the server call fails, and 1 or the store's
 * own code on cancel or store error. IsExistProductCode reads the stored list, so it needs
 * InitPurchasingBuilder to have run first.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk;
using UnityEngine.Events;

public class PurchaseManager
{
	//返答を受け取る際に、非同期を通すための処理用にオプション変数を記録する
	//アンドロイドアイエイチエルパー用
	private PriveFenClientBaseBehaviour baseBehaviour;
	//商品情報の集合
	private List<Product_TableJson> productList;
	//公式の時間
	private long timeAtList;
	//初期化処理の終了返答用メソッド
	private Action<bool> callbackInit;
	//商品購入の終了返答用メソッド
	private Action<int> callbackPurchase;

	//端末の初期化を判定する
	public void InitPurchasingBuilder(PriveFenClientBaseBehaviour behaviour, List<Product_TableJson> list, long? listTimeAt, Action<bool> initCallback, Action<int> purchaseCallback)
	{
		//渡された情報を記録する
		baseBehaviour = behaviour;
		productList = list;
		// listTimeAt must have a value, because Nullable.Value throws InvalidOperationException
		// when it is null; the stored time is sent with every receipt.
		timeAtList = listTimeAt.Value;
		callbackInit = initCallback;
		// Once the callbacks are stored, an empty list skips store setup and reports false to the
		// init callback, the same value a successful Android init reports.
		callbackPurchase = purchaseCallback;

		//リストが空でないとき
		if(list.Count > 0)
		{
			//アンドロイドを使用する
			baseBehaviour.StartCoroutine(InitAndroid(list));
		}
		else
		{
			//返答メソッドを呼び出す
			callbackInit(false);
		}
	}

	//端末の処理を終了する
	public void FinalPurchasingBuilder()
	{
		//アンドロイド
		AndroidBillingHelper.Final();
	}

	//指定した商品IDが存在するか確認する
	public bool IsExistProductCode(string productCode)
	{
		// Any returns false for an empty list; a productList that is still null throws.
		return productList.Any(c => c.iap_code == productCode);
	}
	
	//購入を行う
	public void Buy(string productId)
	{
		//アンドロイドを使用する
		AndroidBillingHelper.Purchase(productId);
	}
	
	//端末の処理を初期化する（DEFAULT用）
	private IEnumerator InitDefault(List<Product_TableJson> list)
	{
		yield return null;
		if(callbackInit != null)
		{
			// Reports false after one frame, without any store setup.
			callbackInit(false);
		}
		yield break;
	}
	
	//端末の処理を初期化する（IPHONE用）
	private IEnumerator InitIOS(List<Product_TableJson> list)
	{
		bool isError = false;
		
		if(list.Any(c => c.account_type == "iOS"))
		{
			//ロード画面を表示する
			NowLoading.StartNowLoading(Constants.ACTIVITY_INDICATOR_FADE_TIME, false);
			
			//一度画面を書き換える
			yield return new WaitForEndOfFrame();
			
			//リスナーイベントを削除する
			IosPurchaseHelper.callback.RemoveAllListeners();
			
			//コールバックにイベントを登録する
			IosPurchaseHelper.callback.AddListener(IapResult);
			
			//アイテムの情報を加える
			list.ForEach((data) => {  
				// Products whose account_type is "Gold" are not registered with the store helper;
				// every other entry is.
				if(data.account_type != "Gold")
				{
					IosPurchaseHelper.AddProduct(data.iap_code);
				}
			});
			
			//初期化してもらう
			IosPurchaseHelper.Init(baseBehaviour);
			//イベントが取得されるまで待つ
			while(!IosPurchaseHelper.Inited)
			{
				// Polls once per frame until the helper sets Inited.
				yield return null;
			}
			
			//二秒待つ
			yield return	new WaitForSeconds(2);
			
			// The connection error flag is read two seconds after Inited turns true, and it
			// becomes the argument of the init callback.
			isError |= IosPurchaseHelper.IsConnectError;
			
			//ロード画面を非表示にする
			NowLoading.StopNowLoading(Constants.ACTIVITY_INDICATOR_FADE_TIME);
		}
		
		//返答メソッドを呼び出す
		if(callbackInit != null)
		{
			callbackInit(isError);
		}
		
		yield break;
	}

	//IPHONE用の結果返答
	private void IapResult(string productIdentifier, string receipt, bool isCancelOrError) {
		GFTLog.D("IapResult start", true);

		//エラー時
		if (isCancelOrError) {
			if(callbackPurchase != null)
			{
				// Cancel and error are not told apart here: both reach the caller as code 1.
				callbackPurchase(1);
			}
			return;
		}

		//アイテム情報の出力
		GFTLog.D("Purchase OK: " + productIdentifier, true);
		GFTLog.D("Receipt: " + receipt, true);

		//購入情報送信
		new ProductPurchaseAtAppStoreProcedures(baseBehaviour).Add(receipt, timeAtList).Start((messageList, IsError) =>
				   {
					// 0 means the server accepted the receipt; 6 is reported when the server call
					// fails.
					int result = 0;

					if (IsError)
					{
						result = 6;
					}

					//返答メソッドを呼び出す
					if(callbackPurchase != null)
					{
						callbackPurchase(result);
					}
				   }
		);
		GFTLog.D("IapResult end", true);
	}
	
	//端末の処理を初期化する（ANDROID用）
	private IEnumerator InitAndroid(List<Product_TableJson> list)
	{
		bool isError = false;
		// Store setup runs only when at least one product is for Android; otherwise the init
		// callback gets false at once. Clearing listeners before adding IabResult keeps repeated
		// inits from registering it twice, which would report one purchase twice.
		if(list.Any(c => c.account_type == "Android"))
		{
			//一度画面を書き換える
			yield return new WaitForEndOfFrame();
			
			//リスナーイベントを削除する
			AndroidBillingHelper.callback.RemoveAllListeners();
			
			//コールバックにイベントを登録する
			AndroidBillingHelper.callback.AddListener(IabResult);
			
			//アイテムの情報を加える
			list.ForEach((data) => {  
				if(data.account_type != "Gold")
				{
					AndroidBillingHelper.AddProduct(data.iap_code);
				}
			});
			
			//初期化してもらう
			AndroidBillingHelper.Init(baseBehaviour);
			//イベントが取得されるまで待つ
			while(!AndroidBillingHelper.Inited)
			{
				yield return null;
			}
			
			// A true value passed to the init callback means the store helper reported a
			// connection error.
			isError |= AndroidBillingHelper.IsConnectError;
		}
		
		//返答メソッドを呼び出す
		if(callbackInit != null)
		{
			callbackInit(isError);
		}
		yield break;
	}

	//ANDROID用の結果返答
	private void IabResult(int responseCode, GooglePurchaseTemplate purchase) {
		GFTLog.D("IabResult start", true);

		//キャンセル
		if (responseCode == -1005 || responseCode == 1) {
			if(callbackPurchase != null)
			{
				callbackPurchase(responseCode);
			}
		}
		//エラー
		else if (responseCode != 0) {
			if(callbackPurchase != null)
			{
				callbackPurchase(responseCode);
			}
		}
		else
		{
			//アイテム情報の出力
			GFTLog.D("Purchase OK: " + purchase.SKU, true);
			GFTLog.D("Receipt: " + purchase.originalJson, true);
			
			//購入情報送信
			new ProductPurchaseAtGoogleStoreProcedures(baseBehaviour).Add(purchase.originalJson, purchase.signature, timeAtList).Start((messageList, IsError) =>
					   {
						// The original JSON and signature were sent with the stored server time;
						// the code follows the same 0 or 6 rule as the iOS path.
						int result = 0;
						
						if (IsError)
						{
							result = 6;
						}
						
						//返答メソッドを呼び出す
						if(callbackPurchase != null)
						{
							callbackPurchase(result);
						}
					   }
			);
		}

		GFTLog.D("IabResult end", true);
	}

	//DEFAULT用の結果返答
	private void DefaultResult(string productId)
	{
		GFTLog.D("DefaultResult start", true);

		//購入情報送信
		new ProductPurchaseAtGoogleStoreProcedures(baseBehaviour).Add(productId, productId, timeAtList).Start((messageList, IsError) =>
		                                                                                              {
			int result = 0;
			
			if (IsError)
			{
				result = 6;
			}
			
			//返答メソッドを呼び出す
			if(callbackPurchase != null)
			{
				callbackPurchase(result);
			}
		}
		                                                                                              );

		GFTLog.D("DefaultResult end", true);
	}
}
