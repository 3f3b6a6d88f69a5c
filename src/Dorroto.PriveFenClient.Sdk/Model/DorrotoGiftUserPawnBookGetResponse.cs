/*
 * Response whose JSON result member holds the user's pawn-book rows; PawnList hands back that list
 * and IsExistPawnBook searches it.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	public class DorrotoGiftUserPawnBookGetResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
        public List<UserBox_UserPawnBook_TableJson> PawnList
        {
            get
            {
                return result.list;
            }
        }
        
        /// <summary>
        /// True when any row's pawn_id equals id; a null list gives false, and a null id matches
        /// only rows whose pawn_id is null.
        /// </summary>
        public Boolean IsExistPawnBook(int? id)
        {
			if(result.list == null)
			{
				return false;
			}
			
            return result.list.Any(c => c.pawn_id == id);
        }
        
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnBookGetResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
