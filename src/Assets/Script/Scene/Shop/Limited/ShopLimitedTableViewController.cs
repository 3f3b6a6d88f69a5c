/*
 * Builds the limited item rows from the limited shop response in DataManager. A cell press goes to
 * the gold or store purchase on ShopLimited.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップ_季節アイテム画面のテーブルビューを管理するクラス
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ShopLimitedTableViewController : TableViewController<ShopLimitedItemData>
{
	[SerializeField]
	private ShopLimited shopLimited;

	public void LoadData()
	{
		tableData = new List<ShopLimitedItemData>();
		// One row per product in list order, which lets OnPressCell index the product list
		// directly by the cell's DataIndex.
		foreach (Product_TableJson product in DataManager.ProductGetLimitedShopResponse.ProductList)
		{
			ShopLimitedItemData itemData = new ShopLimitedItemData
			{
				limitedShopId = (int)product.id,
				bannerUrl = product.data.display.image_url,
				itemType = Constants.LimitedShopTypeDictonary[product.account_type],
				itemPrice = (int)product.price,
				timeLimitTime = (long)product.limited_end_at,
				tierCode = product.iap_code
			};
			tableData.Add(itemData);
		}
		UpdateContents();

	}


	protected override float CellHeightAtIndex(int index)
	{
		// Each row is 8 taller than the base height.
		return base.CellHeightAtIndex(index) + 8;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public void OnPressCell(ShopLimitedTableViewCell cell)
	{

		Product_TableJson product = DataManager.ProductGetLimitedShopResponse.ProductList[cell.DataIndex];
		// account_type decides the path: the gold type goes to PurchaseAtGold, and every other
		// type goes to PurchaseAtMoney.
		var shopType = Constants.LimitedShopTypeDictonary[product.account_type];

		//金による購入処理
		if (shopType == Constants.LimitedShopTypeNum.GOLD)
		{
			shopLimited.PurchaseAtGold(product);
		}
		//円による購入処理
		else
		{
			shopLimited.PurchaseAtMoney(product);
		}

	}

}
