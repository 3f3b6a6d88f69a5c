/*
 * Response listing a user's presents, with getters that sort, count and look up that list. Every
 * member reads result.list directly, so both result and the list must be present.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	public class DorrotoGiftUserPresentFindByUserExResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		
		/// <summary>
		/// Builds a new list ordered by created_at, newest first; the list in result keeps its
		/// order.
		/// </summary>
		public List<UserBox_UserPresent_TableJson> DiaplayList
		{
			get
			{
				return result.list.OrderByDescending(c => c.created_at).ToList();
			}
		}
		
		/// <summary>
		/// Ids of the 20 oldest presents by created_at, so with 25 presents the 5 newest are left
		/// out. Each id must be set, because .Value throws on null.
		/// </summary>
		public List<Int32> RecieveIdList
		{
			get
			{
				return result.list.OrderBy(c => c.created_at).Select(c => c.id.Value).Take(20).ToList();
			}
		}
		
		public int Count
		{
			get
			{
				return result.list.Count;
			}
		}
		
		/// <summary>
		/// Returns the first present whose id equals id, or null when none does; the Where and
		/// ToList scan the whole list before the earliest match is taken.
		/// </summary>
		public UserBox_UserPresent_TableJson UserPresent(int? id)
		{
			List<UserBox_UserPresent_TableJson> list = result.list.Where(c => c.id == id).ToList();
		
			if(list.Count == 0)
			{
				return null;
			}
			else
			{
				return list.First();
			}
		}
		
			[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPresentFindByUserExResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
