/*
 * Reply holding all spheres, with lookups by id that scan result.list in order.
 */
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Net;
using JsonFx.Json;
							
namespace Dorroto.PriveFenClient.Sdk.Model
{
	/// <summary>
	/// Spheres
	/// </summary>
	public class DorrotoGiftSphereAllResponse : ResponseBody
	{
		[JsonName("result")]
		public DorrotoGiftSphereAllResultData result;

		public List<Game_Sphere_TableJson> SphereList
		{
			get
			{
				return result.list;
			}
		}

		public Game_Sphere_TableJson SphereData(int? id)
		{
			// First match in list order wins; no match throws InvalidOperationException, and a
			// null id matches entries whose id is null.
			return result.list.Where(c => c.id == id).First();
		}

		public string SphereName(int? id)
		{
			// Same lookup as SphereData, then reads data.name from the match.
			return result.list.Where(c => c.id == id).First().data.name;
		}

	}
	
	/// <summary>
	/// Spheres
	/// </summary>
	public class DorrotoGiftSphereAllResultData
	{
		/// <summary>
		/// スフィア一覧
		/// </summary>
		public List<Game_Sphere_TableJson>  list { get; set; }
	}
}
