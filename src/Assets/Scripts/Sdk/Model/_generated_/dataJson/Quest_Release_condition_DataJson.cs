/*
 * One release condition entry, which carries only a nullable integer named no.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Quest_Release_condition_DataJson
    {
		public int? no { get; set; }
	}
}
