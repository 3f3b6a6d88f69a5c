/*
 * Reply body for the user sphere search, read from the JSON key result. UserSphereData returns the
 * first entry whose id equals the argument, or null if there is none. Only UserSphereCount guards
 * against a null list, and it answers 0 in that case.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Collections.Generic;

	public class DorrotoGiftUserSphereFindByUserResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		public UserBox_UserSphere_TableJson UserSphereData(int? userSphereId)
		{
			return result.list.Find(c => c.id == userSphereId);
		}

		public List<UserBox_UserSphere_TableJson> UserSphereList
		{
			get { return result.list; }
		}

		public Int32 UserSphereCount
		{
			get
			{
				if(this.result.list == null)
				{
					return 0;
				}

				return this.result.list.Count;
			}
		}

		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserSphereFindByUserResultData result;
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
