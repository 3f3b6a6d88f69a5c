/*
 * Maps each Attribute to a fixed RGB colour; the three-argument Color constructor sets alpha to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    public static class AttrColor
    {
        public static Color GetAttrColor(Attribute attr)
        {
            switch (attr)
            {
                case Attribute.FIRE:
                    return new Color(1.0f, 0.01f, 0.01f);
                case Attribute.WATER:
                    return new Color(0.03f, 0.54f, 0.88f);
                case Attribute.WIND:
                    return new Color(0.01f, 0.58f, 0.01f);
                case Attribute.LIGHT:
                    return new Color(0.96f, 0.77f, 0.01f);
                case Attribute.DARK:
                    return new Color(0.58f, 0.01f, 0.95f);
                default:
                    // Any value outside the five listed attributes falls back to white.
                    return Color.white;
            }
        }
    }
}
