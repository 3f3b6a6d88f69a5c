/*
 * Set-sphere payload: a nullable id plus the two nullable sphere ids.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserPawnSetSphereResultData
	{
		public int? id { get; set; }
		public int? sphere1_id { get; set; }
		public int? sphere2_id { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
