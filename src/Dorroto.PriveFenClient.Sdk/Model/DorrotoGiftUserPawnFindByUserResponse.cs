/*
 * Wraps a server response that holds a list of a user's pawn entries, and fills in derived data on
 * each entry the first time it is read. The lookup by entry id and the full list property both do
 * this. They resolve the pawn's master table row, compute experience thresholds from its per-level
 * matrix, and attach sphere and sphere-group master rows for each equipped sphere slot. An entry
 * whose pawn is already set is skipped, so this enrichment runs once per entry and later reads
 * return the stored objects. The two count members only read the list and never trigger
 * enrichment.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
	using System;
	using System.Linq;
	using System.Collections.Generic;

	public class DorrotoGiftUserPawnFindByUserResponse : Dorroto.PriveFenClient.Sdk.Net.ResponseBody
	{
		/// <summary>
		/// Returns the entry whose id equals userPawnId, enriching it first if needed; a null
		/// userPawnId or no matching id gives null.
		/// </summary>
		public UserBox_UserPawn_TableJson UserPawnData(int? userPawnId)
		{
			int index = result.list.FindIndex(c => c.id.Value == userPawnId && userPawnId.HasValue);
			if(index < 0)
			{
				return null;
			}
			
			// A non-null pawn marks the entry as already enriched, so the master lookups below run
			// at most once per entry.
			if(result.list[index].pawn == null)
			{
				result.list[index].pawn = DataManager.GamePawnTableJsonFromMaster(result.list[index]);
				
                // matrix_of_level is keyed by level written as a decimal string; the row for the
                // current level gives the experience reached at that level.
                object p = result.list[index].pawn.matrix_of_level[result.list[index].level_normal.ToString()];
                var pw = p as Dictionary<string, object>;
                
                
                object pn;
                Dictionary<string, object> pnw;
                
                int pw_exp;
                int pn_exp;
                
                // At max level there is no next row to read, so the remaining experience is 0 and
                // both thresholds take the current level's value.
                if(result.list[index].level_normal == result.list[index].pawn.data.level.max)
                {
                    result.list[index].exp_to_now_level = ComUtil.NumberFromObject(pw["experience"]);
                    result.list[index].remain_exp_to_next_level = 0;
                    result.list[index].exp_to_next_level = ComUtil.NumberFromObject(pw["experience"]);
                }
                else
                {
                    // Example: level 3 row at 100, level 4 row at 250 and experience 180 give
                    // exp_to_now_level 100, remain_exp_to_next_level 70 and exp_to_next_level 250.
                    pn = result.list[index].pawn.matrix_of_level[(result.list[index].level_normal + 1).ToString()];
                    pnw = pn as Dictionary<string, object>;
                    
                    
                    pw_exp = ComUtil.NumberFromObject(pw["experience"]);
                    pn_exp = ComUtil.NumberFromObject(pnw["experience"]);
                    
                    
                    result.list[index].exp_to_now_level = pw_exp;
                    result.list[index].remain_exp_to_next_level = pn_exp - result.list[index].experience;
                    result.list[index].exp_to_next_level = pn_exp;
                }
                
				// A slot is resolved only when its id is neither null nor 0; the group lookup has
				// to come second because it reads group_id from the sphere loaded just before.
				if(result.list[index].sphere1_id != null)
				{
					if(result.list[index].sphere1_id != 0)
					{
						result.list[index].user_sphere1.sphere = DataManager.GameSphereTableJsonFromMaster(result.list[index].user_sphere1.sphere_id);
						result.list[index].user_sphere1.sphere.group = DataManager.GameSphereGroupTableJsonFromMaster(result.list[index].user_sphere1.sphere.group_id);
					}
				}
				
				if(result.list[index].sphere2_id != null)
				{
					if(result.list[index].sphere2_id != 0)
					{
						result.list[index].user_sphere2.sphere = DataManager.GameSphereTableJsonFromMaster(result.list[index].user_sphere2.sphere_id);
						result.list[index].user_sphere2.sphere.group = DataManager.GameSphereGroupTableJsonFromMaster(result.list[index].user_sphere2.sphere.group_id);
					}
				}
			}
			
			return result.list[index];
		}
		
		/// <summary>
		/// Matches on pawn_id rather than the entry id, so this counts how many entries share one
		/// pawn; a null list gives 0.
		/// </summary>
		public int UserPawnCount(int? id)
        {
            if(this.result.list == null)
			{
				return 0;
			}
		
            return this.result.list.Count(c => c.pawn_id == id);
        }

        public List<UserBox_UserPawn_TableJson> UserPawnList
        {
			get {
				// データ更新はがここで行われます
				if(result.list == null)
				{
					return null;
				}
				// Applies the same enrichment as UserPawnData to every entry not yet enriched,
				// changing entries in place and returning the same list instance.
				result.list.ForEach(c =>
				{
					if(c.pawn == null)
					{
						c.pawn = DataManager.GamePawnTableJsonFromMaster(c);
						
		                object p = c.pawn.matrix_of_level[c.level_normal.ToString()];
		                var pw = p as Dictionary<string, object>;
		                
		                object pn;
		                Dictionary<string, object> pnw;
		                
		                int pw_exp;
		                int pn_exp;
		                
		                if(c.level_normal == c.pawn.data.level.max)
		                {
		                    c.exp_to_now_level = ComUtil.NumberFromObject(pw["experience"]);
		                    c.remain_exp_to_next_level = 0;
		                    c.exp_to_next_level = ComUtil.NumberFromObject(pw["experience"]);
		                }
		                else
		                {
		                    pn = c.pawn.matrix_of_level[(c.level_normal + 1).ToString()];
		                    pnw = pn as Dictionary<string, object>;
		                    
		                    pw_exp = ComUtil.NumberFromObject(pw["experience"]);
		                    pn_exp = ComUtil.NumberFromObject(pnw["experience"]);
		                    
		                    c.exp_to_now_level = pw_exp;
		                    c.remain_exp_to_next_level = pn_exp - c.experience;
		                    c.exp_to_next_level = pn_exp;
		                }
		                
						if(c.sphere1_id != null)
						{
							if(c.sphere1_id != 0)
							{
								c.user_sphere1.sphere = DataManager.GameSphereTableJsonFromMaster(c.user_sphere1.sphere_id);
								c.user_sphere1.sphere.group = DataManager.GameSphereGroupTableJsonFromMaster(c.user_sphere1.sphere.group_id);
							}
						}
						
						if(c.sphere2_id != null)
						{
							if(c.sphere2_id != 0)
							{
								c.user_sphere2.sphere = DataManager.GameSphereTableJsonFromMaster(c.user_sphere2.sphere_id);
								c.user_sphere2.sphere.group = DataManager.GameSphereGroupTableJsonFromMaster(c.user_sphere2.sphere.group_id);
							}
						}
					}
				});
				
				return result.list;
			}
		}
		
		/// <summary>
		/// Gives 0 for a null list, where UserPawnList gives null.
		/// </summary>
		public Int32 UserPawnListCount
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
		
		/// <summary>
		/// JsonFx fills this field from the JSON "result" key; every member above reads the entry
		/// list through it.
		/// </summary>
		[JsonFx.Json.JsonName("result")]
		public DorrotoGiftUserPawnFindByUserResultData result;
    }
} // namespace Dorroto.PriveFenClient.Sdk.Model
