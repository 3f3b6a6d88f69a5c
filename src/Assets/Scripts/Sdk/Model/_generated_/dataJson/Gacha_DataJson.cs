/*
 * Gacha data nests a bonus, which holds a message and nullable single and bundle amounts; unset
 * amounts stay null.
 */
namespace Dorroto.PriveFenClient.Sdk.Model
{
    public class Gacha_DataJson
    {
		public Gacha_Bonus_DataJson bonus { get; set; }
	}

    public class Gacha_Bonus_DataJson
    {
		public Gacha_Bonus_Amount_DataJson amount { get; set; }
		public string message { get; set; }
	}

    public class Gacha_Bonus_Amount_DataJson
    {
		public int? single { get; set; }
		public int? bundle { get; set; }
	}
}
