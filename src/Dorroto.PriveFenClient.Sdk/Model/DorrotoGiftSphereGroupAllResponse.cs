/*
 * Reply holding all sphere groups, exposed through SphereGroupList.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Sphere Group
	/// </summary>
	public class DorrotoGiftSphereGroupAllResponse : ResponseBody
	{
		[JsonName("result")]
		public DorrotoGiftSphereGroupAllResultData result;


		public List<Game_SphereGroup_TableJson> SphereGroupList
		{
			get
			{
				// Returns the same list instance the deserializer filled, so changes through it
				// alter result.list; a null result throws NullReferenceException.
				return result.list;
			}
		}



	}
	
	/// <summary>
	/// Sphere Group
	/// </summary>
	public class DorrotoGiftSphereGroupAllResultData
	{
		/// <summary>
		/// スフィアグループ一覧
		/// </summary>
		public List<Game_SphereGroup_TableJson>  list { get; set; }
	}
}
