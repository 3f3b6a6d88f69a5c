/*
 * Request for dorroto.gift.userSphere.findByUser that names a user and three optional flags:
 * is_active, with_sphere_data and with_group.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;

	public class DorrotoGiftUserSphereFindByUserRequest : Dorroto.PriveFenClient.Sdk.Net.RequestParam
	{
		public DorrotoGiftUserSphereFindByUserRequest()
		{	
			// with_group starts as true, while is_active and with_sphere_data start null.
			with_group = true;
		}
	
		public static readonly string PROCEDURE = "dorroto.gift.userSphere.findByUser";
		public override string GetProcedure() {
			return PROCEDURE;
		}
		
		public override Type GetResponseType() {
			return typeof(DorrotoGiftUserSphereFindByUserResponse);
		}
		
		public int? user_id { get; set; }
		public Boolean? is_active { get; set; }
		public Boolean? with_sphere_data { get; set; }
		public Boolean? with_group { get; set; }
	}
} // namespace Dorroto.PriveFenClient.Sdk.Model
