/*
 * Carries one nullable flag, which stays null when never set.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Information_DataJson
    {
		public bool? is_home_banner { get; set; }
	}
}
