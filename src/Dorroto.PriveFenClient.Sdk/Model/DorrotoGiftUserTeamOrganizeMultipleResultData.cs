/*
 * Has no fields, so a reply carries nothing beyond success or error.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	public class DorrotoGiftUserTeamOrganizeMultipleResultData
	{
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
