/*
 * Declares no fields, so an instance holds no data.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Limit_bonus_DataJson
    {
	}
}
