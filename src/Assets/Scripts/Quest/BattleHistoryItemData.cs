/// <summary>
/// Holds one battle-history row's values for the table view, including the boss, damage,
/// contribution, time and win flag.
/// </summary>
public class BattleHistoryItemData : ItemDataBase{
    public int pawnId;
    public string requestPlayerName;
    public string battleBossName;
    public int battleBossLevel;
    public int battleParticipant;
    public int battleDamage;
    public int battleContribution;
    public string battleTime;
    public bool isWin;
}
