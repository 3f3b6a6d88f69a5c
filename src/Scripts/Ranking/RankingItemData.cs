/*
 * Holds one ranking table row; rankingMax may be null and is passed as is into the rank text.
 */
using Dorroto.PriveFenClient.Sdk.Model;

public class RankingItemData : ItemDataBase
{
	public CharaInfo pawn;
	public string playerName;
	public int playerLevel;
	public int playerRanking;
	public int playerRank;
	public int playerContribution;
	public int? rankingMax;
}
