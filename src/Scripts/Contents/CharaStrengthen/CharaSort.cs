/*
 * Orders user character entries for list sorting, with every nested comparer putting larger values
 * first. Each comparer checks its own key first. On a tie it falls back to CompareOtherContent,
 * which walks element, favorite, rarity, level, cost and id in that order and stops at the first
 * difference. Element and race are ranked through the two static priority dictionaries rather than
 * compared as strings. Comparers whose key also appears in that chain switch that step off, so the
 * same field is not compared twice.
 */
using System.Collections.Generic;
using Dorroto.PriveFenClient.Sdk.Model;

/// <summary>
/// Only static members and comparer types live here; each nested comparer implements IComparer, so
/// an instance can be passed to List.Sort.
/// </summary>
public class CharaSort
{
    /// <summary>
    /// Userpawnのソートで使用する属性の比較に用いる、属性対優先度辞書
    /// 属性の値が高い程優先度が高い
    /// </summary>
    public static Dictionary<string, int> AttributeDictonary = new Dictionary<string, int>
    {
        {"red", 5},
        {"blue", 4},
        {"green", 3},
        {"yellow", 2},
        {"purple", 1},
    };

    /// <summary>
    /// Userpawnのソートで使用する種族の比較に用いる、種族対優先度辞書
    /// </summary>
    public static Dictionary<string, int> RaceDictonary = new Dictionary<string, int>
    {
        {"divine_beast", 4},
        {"dragon", 3},
        {"spirit", 2},
        {"magical_beast", 1},
    };

    /// <summary>
    /// 引数をもとに、判定順に因り他方の要素を評価する
    /// </summary>
    public static int CompareOtherContent(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y, bool sortElement = true, bool sortIsFavorite = true, bool sortRarity = true, bool sortLevel = true, bool sortCost = true, bool sortId = true)
    {
        // Element is ranked through AttributeDictonary. For x red (5) and y blue (4) this returns
        // -1, so red sorts first. An element string missing from the dictionary makes the indexer
        // throw KeyNotFoundException.
        if (sortElement)
        {
            int x_atr = AttributeDictonary[x.pawn.data.element];
            int y_atr = AttributeDictonary[y.pawn.data.element];
            if (x_atr < y_atr)
            {
                return 1;
            }
            else if (x_atr > y_atr)
            {
                return -1;
            }
        }

        // Favorites map to 1 and the rest to 0, so under the larger-first rule favorited entries
        // sort ahead.
        if (sortIsFavorite)
        {
            int x_favorite = x.is_favorite.Value ? 1 : 0;
            int y_favorite = y.is_favorite.Value ? 1 : 0;
            if (x_favorite < y_favorite)
            {
                return 1;
            }
            else if (x_favorite > y_favorite)
            {
                return -1;
            }
        }

        // Higher rarity sorts first; equal rarity falls through to the next enabled key.
        if (sortRarity)
        {
            if (x.pawn.data.rarity < y.pawn.data.rarity)
            {
                return 1;
            }
            else if (x.pawn.data.rarity > y.pawn.data.rarity)
            {
                return -1;
            }
        }

        // Higher level_normal sorts first.
        if (sortLevel)
        {
            if (x.level_normal < y.level_normal)
            {
                return 1;
            }
            else if (x.level_normal > y.level_normal)
            {
                return -1;
            }
        }

        // Higher cost sorts first.
        if (sortCost)
        {
            if (x.pawn.data.cost < y.pawn.data.cost)
            {
                return 1;
            }
            else if (x.pawn.data.cost > y.pawn.data.cost)
            {
                return -1;
            }
        }

        // pawn_id is the last key, so two entries compare equal only when every enabled field, the
        // id included, ties.
        if (sortId)
        {
            if (x.pawn_id < y.pawn_id)
            {
                return 1;
            }
            else if (x.pawn_id > y.pawn_id)
            {
                return -1;
            }
        }

        // Reached when every enabled key ties or all flags are false; 0 leaves the order to the
        // sort algorithm, and List.Sort is not stable.
        return 0;
    }

    /// <summary>
    /// 最新順ソートの処理
    /// </summary>
    public class LatestCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        /// <summary>
        /// Newer entries come first: a larger created_at on x returns -1. Equal timestamps go
        /// through the full default chain.
        /// </summary>
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            if (x.created_at < y.created_at)
            {
                return 1;
            }
            else if (x.created_at > y.created_at)
            {
                return -1;
            }
            return CharaSort.CompareOtherContent(x, y);
        }
    }

    /// <summary>
    /// 回復力ソートの処理
    /// </summary>
    public class RecoveryCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            // Higher recovery sorts first; ties use the full chain starting at element.
            if (x.pawn.data.status.recovery < y.pawn.data.status.recovery)
            {
                return 1;
            }
            else if (x.pawn.data.status.recovery > y.pawn.data.status.recovery)
            {
                return -1;
            }
            return CharaSort.CompareOtherContent(x, y);
        }
    }

    /// <summary>
    /// 攻撃力ソートの処理
    /// </summary>
    public class AttackCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            // Higher attack sorts first; ties use the full chain.
            if (x.pawn.data.status.attack < y.pawn.data.status.attack)
            {
                return 1;
            }
            else if (x.pawn.data.status.attack > y.pawn.data.status.attack)
            {
                return -1;
            }
            return CharaSort.CompareOtherContent(x, y);
        }
    }

    /// <summary>
    /// 体力ソートの処理
    /// </summary>
    public class VitalCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            // Higher vitality sorts first; ties use the full chain.
            if (x.pawn.data.status.vitality < y.pawn.data.status.vitality)
            {
                return 1;
            }
            else if (x.pawn.data.status.vitality > y.pawn.data.status.vitality)
            {
                return -1;
            }
            return CharaSort.CompareOtherContent(x, y);
        }
    }

    /// <summary>
    /// コストソートの処理
    /// </summary>
    public class CostCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            if (x.pawn.data.cost < y.pawn.data.cost)
            {
                return 1;
            }
            else if (x.pawn.data.cost > y.pawn.data.cost)
            {
                return -1;
            }
            // The fifth argument turns off the cost step, since cost was already compared above.
            // Element, favorite, rarity, level and id still break ties.
            return CharaSort.CompareOtherContent(x, y, true, true, true, true, false);
        }
    }

    /// <summary>
    /// レベルソートの処理
    /// </summary>
    public class LevelCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            if (x.level_normal < y.level_normal)
            {
                return 1;
            }
            else if (x.level_normal > y.level_normal)
            {
                return -1;
            }
            // The fourth argument false skips level; the remaining flags keep their default true,
            // so cost and id still apply.
            return CharaSort.CompareOtherContent(x, y, true, true, true, false);
        }
    }

    /// <summary>
    /// レアリティソートの処理
    /// </summary>
    public class RarityCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            if (x.pawn.data.rarity < y.pawn.data.rarity)
            {
                return 1;
            }
            else if (x.pawn.data.rarity > y.pawn.data.rarity)
            {
                return -1;
            }
            // Only three arguments are passed, so rarity is switched off while level, cost and id
            // keep their default true.
            return CharaSort.CompareOtherContent(x, y, true, true, false);
        }
    }

    /// <summary>
    /// 種族ソートの処理
    /// </summary>
    public class RaceCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            // Race is ranked through RaceDictonary, so dragon (3) sorts before spirit (2). An
            // unlisted race throws KeyNotFoundException.
            int x_race = RaceDictonary[x.pawn.data.race];
            int y_race = RaceDictonary[y.pawn.data.race];
            if (x_race < y_race)
            {
                return 1;
            }
            else if (x_race > y_race)
            {
                return -1;
            }
            // A race tie uses the full chain, which starts with element.
            return CharaSort.CompareOtherContent(x, y);
        }
    }

    /// <summary>
    /// 属性ソートの処理
    /// </summary>
    public class AttributeCompare : IComparer<UserBox_UserPawn_TableJson>
    {
        public int Compare(UserBox_UserPawn_TableJson x, UserBox_UserPawn_TableJson y)
        {
            int x_atr = AttributeDictonary[x.pawn.data.element];
            int y_atr = AttributeDictonary[y.pawn.data.element];

            if (x_atr < y_atr)
            {
                return 1;
            }
            else if (x_atr > y_atr)
            {
                return -1;
            }
            // Element is already decided here, so the first flag is false and the chain begins at
            // favorite.
            return CharaSort.CompareOtherContent(x, y, false, true, true, true, true);
        }
    }
}
