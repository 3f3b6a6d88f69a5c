/*
 * Payload under result in the present query: the list of present rows.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System.Collections.Generic;

	public class DorrotoGiftUserPresentFindByUserExResultData
	{		
		public List<UserBox_UserPresent_TableJson> list { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
