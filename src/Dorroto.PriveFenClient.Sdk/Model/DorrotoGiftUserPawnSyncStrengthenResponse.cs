/*
 * Response to strengthening that exposes the limit100 name from its result.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserPawnSyncStrengthenResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		/// <summary>
		/// Returns null when result or result.limit100 is missing, so callers need no null checks
		/// of their own.
		/// </summary>
		public String Limit100Name
		{
			get {
				if(result == null || result.limit100 == null)
				{
					return null;
				}
				else
				{
					return result.limit100.name;
				}
			}
		}
	
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnSyncStrengthenResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
