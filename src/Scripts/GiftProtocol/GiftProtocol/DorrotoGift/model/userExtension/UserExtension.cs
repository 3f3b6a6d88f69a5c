/*
 * One extension entry; DorrotoGiftUserExtensionGetResponse filters on capacity_type and reads id,
 * crystal and capacity_adjust from the first match.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class UserExtension
	{
		public UserExtension()
		{
		}

        public int? id { get; set; }

        public string name { get; set; }

        public int? crystal { get; set; }

        public string capacity_type { get; set; }

        public int? capacity_adjust { get; set; }
	}
}
