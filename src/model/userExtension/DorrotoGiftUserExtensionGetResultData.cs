/*
 * Holds the UserExtension entries that DorrotoGiftUserExtensionGetResponse searches by
 * capacity_type.
 */
using Dorroto.PriveFenClient.Sdk.Net;
using Dorroto.PriveFenClient.Sdk.Model;
using JsonFx.Json;
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserExtensionGetResultData
	{
		public DorrotoGiftUserExtensionGetResultData()
		{
		}

        public List<UserExtension> list { get; set; }
	}
}
