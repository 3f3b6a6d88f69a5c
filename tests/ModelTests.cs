/*
 * Checks response model helpers with no server involved. The pawn book lookup answers false on an
 * empty result and on an absent id, and true for a listed pawn. The extension response picks its
 * pawn and sphere fields from its list of extensions.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;
using Xunit;

public class ModelTests
{
	[Fact]
	public void PawnBookKnowsWhichPawnsWereSeen()
	{
		var response = new DorrotoGiftUserPawnBookGetResponse { result = new DorrotoGiftUserPawnBookGetResultData() };
		Assert.False(response.IsExistPawnBook(1));

		response.result = new DorrotoGiftUserPawnBookGetResultData
		{
			list = new List<UserBox_UserPawnBook_TableJson> { new UserBox_UserPawnBook_TableJson { pawn_id = 3 } }
		};
		Assert.True(response.IsExistPawnBook(3));
		Assert.False(response.IsExistPawnBook(4));
	}

	[Fact]
	public void CapacityExtensionTermsAreTakenPerCapacityType()
	{
		// Each property reads the entry with the matching capacity_type, so pawn gives id 1 and
		// capacity 5, and sphere gives 2 crystals and capacity 10.
		var response = new DorrotoGiftUserExtensionGetResponse { result = new DorrotoGiftUserExtensionGetResultData { list = new List<UserExtension> {
			new UserExtension { id = 1, capacity_type = "pawn", crystal = 1, capacity_adjust = 5 },
			new UserExtension { id = 2, capacity_type = "sphere", crystal = 2, capacity_adjust = 10 } } } };

		Assert.Equal(1, response.PawnExtensionId);
		Assert.Equal(5, response.PawnExtensionCapacityCount);
		Assert.Equal(2, response.SphereExtensionPaymentCrystalCount);
		Assert.Equal(10, response.SphereExtensionCapacityCount);
	}
}
