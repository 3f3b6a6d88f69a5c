/*
 * Nested shape of the limit100 block in the strengthen result: a name, plus an image holding icon
 * and main parts, each with a url string. Limit100Name reads only the name.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class GiftPawnSyncStrengthen_Limit100
	{
		public string name { get; set; }
		public GiftPawnSyncStrengthen_Limit100_Image image { get; set; }
	}
	
	public class GiftPawnSyncStrengthen_Limit100_Image
	{
		public GiftPawnSyncStrengthen_Limit100_Image_Icon icon { get; set; }
		public GiftPawnSyncStrengthen_Limit100_Image_Main main { get; set; }
	}
	
	public class GiftPawnSyncStrengthen_Limit100_Image_Icon
	{
		public string url { get; set; }
	}
	
	public class GiftPawnSyncStrengthen_Limit100_Image_Main
	{
		public string url { get; set; }
	}
	
} // namespace Dorroto.PriveFenClient.Sdk.Model
