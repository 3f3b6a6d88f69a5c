/*
 * Holds the display flags and counts for a book-style pet icon, which CharaEvolution fills for
 * each icon slot.
 */
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;

public class CharaBookIconInfo
{
    public bool useBookNo = true;
    public bool useLevel;
    public bool useRarity = true;
    public bool useCount;
    public bool isEvolve;
    public int level = 1;
    public int materialCount;
    public int levelMax;
}
