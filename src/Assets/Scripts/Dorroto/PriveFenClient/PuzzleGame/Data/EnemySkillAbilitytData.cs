namespace Dorroto.PriveFenClient.PuzzleGame
{
    /// <summary>
    /// 敵スキル情報 能力と対象
    /// </summary>
    [System.Serializable]
    public class EnemySkillAbilitytData
    {
    }
}
