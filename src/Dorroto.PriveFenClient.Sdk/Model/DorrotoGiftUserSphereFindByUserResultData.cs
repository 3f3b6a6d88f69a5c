/*
 * Wraps the user sphere list, which stays null until it is assigned.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System.Collections.Generic;

	public class DorrotoGiftUserSphereFindByUserResultData
	{
		public List<UserBox_UserSphere_TableJson> list { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
