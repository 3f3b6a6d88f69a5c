/*
 * Declares no fields, so an instance holds no data of its own.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Encounter_summary_DataJson
    {
	}
}
