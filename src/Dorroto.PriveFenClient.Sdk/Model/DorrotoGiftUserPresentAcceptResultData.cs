/*
 * Accept payload: nullable currency totals, lists of accepted spheres, pawns and coupons, and a
 * grouped error block.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System.Collections.Generic;

	public class DorrotoGiftUserPresentAcceptResultData
	{
		public int? bp { get; set; }
		public int? gold { get; set; }
		public int? crystal { get; set; }
		public List<Item_Accept_Id> sphere { get; set; }
		public List<Item_Accept_Id> pawn { get; set; }
		public List<Coupon_Data_Detail> coupon { get; set; }
		public Accept_Present_Error_Info error { get; set; }
	}
	
	/// <summary>
	/// Error entries grouped by kind. The ErrorSum getters read amount from the gold, crystal and
	/// bp lists, while the pawn and sphere lists are read through item_id.
	/// </summary>
	public class Accept_Present_Error_Info
	{
		public List<Accept_Present_Error_Datas> pawn { get; set; }
		public List<Accept_Present_Error_Datas> sphere { get; set; }
		public List<Accept_Present_Error_Datas> gold { get; set; }
		public List<Accept_Present_Error_Datas> crystal { get; set; }
		public List<Accept_Present_Error_Datas> bp { get; set; }
	}
	
	/// <summary>
	/// One failed entry, which may carry an amount, an item_id and a present_id, all nullable.
	/// </summary>
	public class Accept_Present_Error_Datas
	{
		public int? amount { get; set; }
		public int? item_id { get; set; }
		public int? present_id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
