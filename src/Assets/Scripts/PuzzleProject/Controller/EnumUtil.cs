/*
 * Converts lower-case names from data into Attribute, Races and PieceColor values by position: the
 * name's index in each method's array is cast straight to the enum, so each array's order must
 * match the enum's declared order. Matching is exact and case-sensitive, and a null or
 * unrecognised name falls back to that method's fixed default.
 */
using UnityEngine;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public static class EnumUtil
    {
        /// <summary>
        /// Character attribute value conversion
        /// </summary>
        public static Attribute ValueOfAttribute(string value)
        {
            string[] attribute = { "red", "blue", "green", "yellow", "purple" };
            for (int i = 0; i < attribute.Length; i++)
            {
                if (attribute[i].Equals(value))
                {
                    return (Attribute)i;
                }
            }
            // unknown value
            return Attribute.FIRE;
        }

        /// <summary>
        /// Character Race Value Conversion
        /// </summary>
        public static Races ValueOfRaces(string value)
        {
            string[] attribute = { "spirit", "magical_beast", "dragon", "divine_beast" };
            for (int i = 0; i < attribute.Length; i++)
            {
                if (attribute[i].Equals(value))
                {
                    return (Races)i;
                }
            }
            // unknown value
            return Races.NONE;
        }

        /// <summary>
        /// Piece color value conversion
        /// </summary>
        public static PieceColor ValueOfPieceColor(string value)
        {
            string[] attribute = { "red", "blue", "green", "yellow", "purple"
                , "heal", "miracle", "wall", "bomb", "frozen" };

            for (int i = 0; i < attribute.Length; i++)
            {
                if (attribute[i].Equals(value))
                {
                    // For example, "wall" sits at index 7 and yields (PieceColor)7.
                    return (PieceColor)i;
                }
            }
            // unknown value
            return PieceColor.NONE;
        }
    }
}
