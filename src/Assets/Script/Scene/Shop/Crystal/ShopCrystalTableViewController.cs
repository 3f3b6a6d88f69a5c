/*
 * Builds the crystal shop rows from the crystal shop response in DataManager. A cell press is
 * passed on as that row's product code to ShopCrystal.OnClickPurchase.
 */
using Dorroto.PriveFenClient.Sdk.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ショップ結晶画面のテーブルビューを管理するクラス
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ShopCrystalTableViewController : TableViewController<ShopCrystalItemData>
{
	[SerializeField]
	private ShopCrystal shopCrystal;

	public void LoadData()
	{
		GFTLog.D("LoadData", true);
		tableData.Clear();
		tableData = new List<ShopCrystalItemData>();
		foreach (Product_TableJson product in DataManager.ProductGetCrystalShopResponse.ProductList)
		{
			int purchaseAmount = 0;
			int freeAmount = 0;
			// Only paid and free crystal goods are counted; goods of any other item type add
			// nothing.
			foreach (Product_Goods_DataJson good in product.data.goods)
			{
				//有償結晶
				if (good.item_type == "crystal_purchased")
				{
					purchaseAmount += (int)good.amount;
				}
				//無償結晶
				if (good.item_type == "crystal_free")
				{
					freeAmount += (int)good.amount;
				}
			}

			// Both kinds show as one total, e.g. 100 paid plus 20 free gives "120c".
			string crystalNum = string.Format("{0}c", purchaseAmount + freeAmount);
			string purchacePrice = product.price + "円";
			// Purchases left are the condition amount minus shop_activity_amount, e.g. 5 − 2 = 3.
			// The cell hides the count at zero or below.
			int count = (int)product.data.conditions.amount - (int)product.shop_activity_amount;

			ShopCrystalItemData itemData = new ShopCrystalItemData
			{
				productId = (int)product.id,
				iapCode = product.iap_code,
				isSale = (bool)product.data.display.is_sale,
				crystalNum = crystalNum,
				purchaseHeader = product.name_text,
				purchaseBody = product.description_text,
				purchasePrice = purchacePrice,
				purchaseCount = count,
				tier_code = product.iap_code
			};
			tableData.Add(itemData);
			GFTLog.D("{0}", product.iap_code, true);
		}
		UpdateContents();

	}


	protected override float CellHeightAtIndex(int index)
	{
		// Each row is 8 taller than the height the base class gives.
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

	public void OnPressCell(ShopCrystalTableViewCell cell)
	{
		if (shopCrystal != null)
		{
			shopCrystal.OnClickPurchase(tableData[cell.DataIndex].iapCode);
		}
	}

}
