
/// <summary>
/// Holds one helper row; isFriend marks rows that come from the friends list.
/// </summary>
public class SelectHelperItemData : ItemDataBase
{
	public CharaInfo pawn;
    public string helperName;
    public int helperRank;
    public string helperReward;
    public bool isFriend;
}
