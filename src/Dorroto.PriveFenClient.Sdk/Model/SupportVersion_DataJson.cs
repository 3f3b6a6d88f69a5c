/*
 * Holds two version strings, one per mobile platform, each null until set.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class SupportVersion_DataJson{
        public SupportVersion_DataJson()
        {
        }
        
        
        public string iOS { get; set; }
        
        public string Android { get; set; }
        
       
    }
}
