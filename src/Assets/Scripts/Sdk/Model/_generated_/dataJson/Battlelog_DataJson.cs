/*
 * One battle log record; every value is nullable, so unset ones stay null.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Battlelog_DataJson
    {
		public int? user_id { get; set; }
		public string name { get; set; }
		public string log_type { get; set; }
		public int? damage { get; set; }
	}
}
