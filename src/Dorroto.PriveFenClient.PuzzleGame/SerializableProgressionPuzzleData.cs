/*
 * Mirrors the fields of ProgressionPuzzleData in a plain [Serializable] class so that progression
 * state can be stored and restored. ConvertTo copies each field from a ProgressionPuzzleData into
 * a new instance of this class. ConvertFrom does the reverse: it builds a fresh
 * ProgressionPuzzleData from a resource template and writes every field back. Both methods list
 * the same thirteen fields, so a field added on either side must be added to both methods to
 * round-trip.
 */
using UnityEngine;
using System;

namespace Dorroto.PriveFenClient.PuzzleGame
{
    [Serializable]
    public class SerializableProgressionPuzzleData
    {
        public int defaultPartyNo;
        public AllyTeamData allyTeamData;
        public EnemyAllData enemyAllData;
        public string helperUserCode;
        public PuzzleData puzzleData;
        /// <summary>
        /// Starts as NONE, but ConvertTo overwrites it with the source's battleType.
        /// </summary>
        public Constants.BattleNum battleType = Constants.BattleNum.NONE;
        public string questKey;
        public int selectedChapterNo;
        public int selectedEpisodeNo;
        public int selectedStageNo;
        public int selectedLevelIndex;
        public int acquiredGold;
        public int acquiredItem;

        /// <summary>
        /// The source must not be null, because the object initializer reads its fields directly.
        /// </summary>
        public static SerializableProgressionPuzzleData ConvertTo(ProgressionPuzzleData data)
        {
            return new SerializableProgressionPuzzleData()
            {
                defaultPartyNo = data.defaultPartyNo,
                allyTeamData = data.allyTeamData,
                enemyAllData = data.enemyAllData,
                helperUserCode = data.helperUserCode,
                puzzleData = data.puzzleData,
                battleType = data.battleType,
                questKey = data.questKey,
                selectedChapterNo = data.selectedChapterNo,
                selectedEpisodeNo = data.selectedEpisodeNo,
                selectedStageNo = data.selectedStageNo,
                selectedLevelIndex = data.selectedLevelIndex,
                acquiredGold = data.acquiredGold,
                acquiredItem = data.acquiredItem
            };
        }

        public static ProgressionPuzzleData ConvertFrom(SerializableProgressionPuzzleData data)
        {
            // Loads the template from a Resources path. If nothing of that type is found there,
            // the as cast yields null and the Instantiate call below fails.
            ProgressionPuzzleData var = Resources.Load("Puzzle/Data/ProgressionPuzzleData") as ProgressionPuzzleData;

            // Clones the template so that the field writes below change only the copy, not the
            // loaded asset that later loads return.
            ProgressionPuzzleData ppd = (ProgressionPuzzleData)GameObject.Instantiate(var);

            ppd.defaultPartyNo = data.defaultPartyNo;
            ppd.allyTeamData = data.allyTeamData;
            ppd.enemyAllData = data.enemyAllData;
            ppd.helperUserCode = data.helperUserCode;
            ppd.puzzleData = data.puzzleData;
            ppd.battleType = data.battleType;
            ppd.questKey = data.questKey;
            ppd.selectedChapterNo = data.selectedChapterNo;
            ppd.selectedEpisodeNo = data.selectedEpisodeNo;
            ppd.selectedStageNo = data.selectedStageNo;
            ppd.selectedLevelIndex = data.selectedLevelIndex;
            ppd.acquiredGold = data.acquiredGold;
            ppd.acquiredItem = data.acquiredItem;

            return ppd;
        }
    }
}
