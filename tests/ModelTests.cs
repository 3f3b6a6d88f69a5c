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
}
