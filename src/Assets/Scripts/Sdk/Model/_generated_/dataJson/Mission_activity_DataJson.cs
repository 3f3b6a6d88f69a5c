/*
 * Progress kept as two nullable numbers that are not divided here.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Mission_activity_DataJson
    {
		public int? numerator { get; set; }
		public int? denominator { get; set; }
	}
}
