/*
 * Has no fields, so an instance carries no data of its own.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Battle_DataJson
    {
	}
}
