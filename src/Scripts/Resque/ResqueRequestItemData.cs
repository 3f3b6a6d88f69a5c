/*
 * Holds one rescue request row; battleRemainTime stores the request's escape_at value, and
 * encounter_id identifies the battle chosen on press.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class ResqueRequestItemData : ItemDataBase
{
    public CharaInfo pawn;
	public string playerName;
    public string bossName;
    public int bossLevel;
    public int bossRemainVital;
    public int bossMaxVital;
    public int participant;
    public int battleRemainTime;
    public bool battleNow;
    public int encounter_id;
}
