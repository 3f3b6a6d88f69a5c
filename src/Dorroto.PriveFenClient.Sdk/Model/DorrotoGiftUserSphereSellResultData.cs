/*
 * Gold added by the sale; this stays null when unset.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserSphereSellResultData
	{
		public int? gold_add { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
