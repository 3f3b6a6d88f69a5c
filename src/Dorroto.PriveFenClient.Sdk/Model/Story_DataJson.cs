/*
 * Story data holds a list of release condition entries, each wrapping one nullable number; the
 * list starts null, not empty, until set.
 */
using System.Collections.Generic;

namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Story_DataJson{
        public Story_DataJson()
        {
        }
        
        
        public List<Story_Release_condition_DataJson> release_condition { get; set; }
       
    }

    public class Story_Release_condition_DataJson{
        public Story_Release_condition_DataJson()
        {
        }
        
        
        public int? no { get; set; }
        
       
    }
}
