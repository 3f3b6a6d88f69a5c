/*
 * Builds the crystal shop table from DataManager's crystal shop response, turning each product
 * into display strings and a remaining purchase count, and forwards a pressed cell's iap code to
 * the crystal shop modal.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class BattleCrystalShopTableViewController : TableViewController<BattleCrystalShopItemData>
{
	[SerializeField]
	private ModalCrystalShop modalCrystalShop;

	public void LoadData()
	{
		GFTLog.D("LoadData", true);

		tableData.Clear();

		tableData = new List<BattleCrystalShopItemData>();

		foreach (Product_TableJson productData in DataManager.ProductGetCrystalShopResponse.ProductList)
		{
			//アイテムの情報を出す
			int purchase = 0;
			int free = 0;

			// Amounts are summed by item type. For goods of 100 crystal_purchased and 20
			// crystal_free, purchase is 100 and free is 20; other types are ignored.
			foreach (var data in productData.data.goods)
			{
				//購入クリスタタルの個数
				if (data.item_type == "crystal_purchased")
				{
					purchase += (int)data.amount;
				}
				//付与クリスタルの個数
				if (data.item_type == "crystal_free")
				{
					free += (int)data.amount;
				}
			}

			// The product name and description are format strings where {0} takes the purchased
			// count and {1} the free count, so "{0}+{1}" becomes "100+20".
			string strHeader = string.Format(productData.name, purchase, free);
			string strBody = string.Format(productData.description, purchase, free);
			string strCrystal = string.Format("{0}c", purchase);
			string strPrice = productData.price + "円";


			//回数制限情報を出す
			int remainCount = (int)productData.data.conditions.amount - (int)productData.shop_activity_amount;


			// Remaining purchases are the condition amount minus shop_activity_amount, for example
			// 3 - 1 = 2; the cell hides the count when this is 0 or less.
			BattleCrystalShopItemData data1 = new BattleCrystalShopItemData
			{
				productId = productData.id.Value,
				iapCode = productData.iap_code,
				isSale = productData.data.display.is_sale.Value,
				crystalNum = strCrystal,
				purchaseHeader = strHeader,
				purchaseBody = strBody,
				purchasePrice = strPrice,
				purchaseCount = remainCount,
				tier_code = productData.iap_code
			};

			//サーバから返ってきたデータを描画する
			tableData.Add(data1);

			GFTLog.D("{0}", productData.iap_code, true);
		}

		UpdateContents();
	}

	protected override float CellHeightAtIndex(int index) {
		return base.CellHeightAtIndex(index) + 8f;
	}

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public void OnPressCell(BattleCrystalShopTableViewCell cell)
	{
		if(modalCrystalShop != null)
		{
			// DataIndex indexes tableData, so the tapped row's iap code reaches the modal.
			modalCrystalShop.OnClickPurchase(tableData[cell.DataIndex].iapCode);
		}
	}
}
