/*
 * Has no fields, so a reply carries nothing beyond success or error.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserTeamOrganizeResultData
	{
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
