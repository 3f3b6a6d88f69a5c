/*
 * Groups stateless static helpers that the puzzle code calls directly: random picks weighted by
 * table values, lookups of the Piece component on grid objects, and small conversions for fill
 * amounts, chance rolls and state names.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Dorroto.PriveFenClient.PuzzleGame
{
    public class GameUtil
    {
        public GameUtil() { }
        /// <summary>
        /// Get character color value from data table
        /// </summary>
        public static int GetColorFromApearList(int[] apears)
        {
            // maximum value
            int maxValue = 1;
            for (int i = 0; i < apears.Length; i++)
            {
                maxValue += apears[i];
            }

            // get random value
            int rnd = Random.Range(1, maxValue);
            for (int i = 0; i < apears.Length; i++)
            {
                rnd -= apears[i];
                if (rnd <= 0)
                {
                    return i;
                }
            }

            // Reached when no weight uses up rnd, as with an empty array, so callers get -1
            // instead of an index.
            return -1;
        }

        /// <summary>
        /// Get Piece From GameObject
        /// </summary>
        public static Piece GetPiece(GameObject obj)
        {
            // Returns null when the object has no Piece component.
            return obj.GetComponent<Piece>();
        }

        /// <summary>
        /// Get color number from GameObject
        /// </summary>
        public static int GetColorIndex(GameObject obj)
        {
            return obj.GetComponent<Piece>().colorIndex;
        }

        /// <summary>
        /// GameObject checks Debuf.
        /// </summary>
        public static bool IsDebufPiece(Piece piece)
        {
            // Walls and bombs count as debuff pieces, and CompareChecker uses this to leave them
            // out of a group's count.
            if (piece.colorIndex.Equals((int)PieceColor.WALL))
            {
                return true;
            }
            else if (piece.colorIndex.Equals((int)PieceColor.BOMB))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Change all image colors contained in GameObject
        /// </summary>
        public static void ChangeColorOfAllImage(GameObject targetObject, Color color)
        {
            foreach (Image img in targetObject.GetComponents<Image>())
            {
                img.color = color;
            }

            // Children are visited recursively, so every Image below targetObject takes the
            // colour, inactive ones included.
            for (int i = 0; i < targetObject.transform.childCount; i++)
            {
                ChangeColorOfAllImage(targetObject.transform.GetChild(i).gameObject, color);
            }
        }

        public static float GetAmountValue(int maxValue, int nowValue)
        {
            if (maxValue < 0)
            {
                return 0;
            }

            // Only a negative maximum is guarded. For example, maxValue 200 and nowValue 50 give
            // 0.25.
            return (float)nowValue / (float)maxValue;
        }

        public static float GetAmountValue(float maxValue, float nowValue)
        {
            if (maxValue < 0)
            {
                return 0;
            }

            return nowValue / maxValue;
        }

        public static bool IsElectedPercentage(float rate)
        {
            // Random.Range with floats can return both 0 and 1, so a rate of 0 or below never
            // succeeds. A rate of 0.3 succeeds about 30% of the time.
            return rate > Random.Range(0f, 1f);
        }

        public static bool IsElectedPercentage(int rate)
        {
            // This overload takes a whole percentage, so 30 becomes 0.3.
            return GameUtil.IsElectedPercentage((float)rate * 0.01f);
        }

        public static string GetStateToString(State state)
        {
            switch (state)
            {
                case State.ACTION:
                    return "ACTION";
                case State.CLEAR:
                    return "CLEAR";
                case State.ENEMY_ATTACK:
                    return "ENEMY_ATTACK";
                case State.GAMEOVER:
                    return "GAMEOVER";
                case State.IDLE:
                    return "IDLE";
                case State.PLAYER_ATTACK:
                    return "PLAYER_ATTACK";
                case State.READY:
                    return "READY";
                case State.SETTING:
                    return "SETTING";
                case State.SET_UP:
                    return "SET_UP";
                case State.SKILL:
                    return "SKILL";
                case State.STANDBY:
                    return "STANDBY";
                // Any State not listed above gives UN_KNOWN.
                default:
                    return "UN_KNOWN";
            }
        }
    }
}
