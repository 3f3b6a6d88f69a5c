/*
 * Sell payload carrying a single nullable gold_add value.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSellResultData
	{
		public int? gold_add { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
