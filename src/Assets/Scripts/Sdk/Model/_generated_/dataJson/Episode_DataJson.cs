/*
 * Has no fields at all, so an instance carries nothing.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Episode_DataJson
    {
	}
}
