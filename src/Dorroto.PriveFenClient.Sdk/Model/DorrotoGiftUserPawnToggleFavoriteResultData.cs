/*
 * Toggle-favorite payload: a nullable id and a nullable is_favorite flag.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnToggleFavoriteResultData
	{
		public int? id { get; set; }
		public bool? is_favorite { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
