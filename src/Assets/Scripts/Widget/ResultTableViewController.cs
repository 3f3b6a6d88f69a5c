/*
 * Fills the post-quest result table with one row per party pawn and drives its count-up animation.
 * Rows come from DataManager's quest completion response when its experience data is present, and
 * otherwise from the pawn's current values; rows past the first six start in their final state.
 * StartCountUp marks the visible rows as animating, and each cell reports back through
 * CompleteCellAnimation. Once every visible row has reported, or a tap cancels, the registered
 * callback fires. Pawns whose limit rate reached 1000 in this quest are queued so that
 * LimitMaxPawn can return them one by one.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine.UI;
using System.Linq;
using System;

[RequireComponent(typeof(ScrollRect))]
public class ResultTableViewController : TableViewController<ResultItemData>
{
    public delegate void setCallBackCountUp();

    private setCallBackCountUp callBackCountUp;

    private bool cellAnimating;

    private int cellAnimCompCount;

    /// <summary>
    /// Row indexes of pawns whose limit rate crossed into 1000; LimitMaxPawn consumes them from the
    /// front.
    /// </summary>
    private List<int> indexesOfLimitMax = new List<int>();

    /// <summary>
    /// Only the first six rows take part in the count-up; later rows are shown in their final
    /// state.
    /// </summary>
    private static int visibleCellCount = 6;

    private void LoadData(bool after)
    {
        for (int index = 0; index < DataManager.DefaultPartyInfo.PawnList.Count; index++)
        {
            var defaultPartyCharaInfo = DataManager.DefaultPartyInfo.CharaList[index];

            // after stays true for every later row, because the parameter is not reset inside the
            // loop.
            if (index >= visibleCellCount) after = true;


            ResultItemData resultItemData;

            // The null checks guard each nested level of the response before the pawn is looked up
            // by its user pawn id.
            if (DataManager.QuestCompleteResponse != null &&
                DataManager.QuestCompleteResponse.result != null &&
                DataManager.QuestCompleteResponse.result.experience != null &&
                DataManager.QuestCompleteResponse.result.experience.pawn[index] != null &&
                DataManager.QuestCompleteResponse.result.experience.pawn[index].level != null &&
                DataManager.QuestCompleteResponse.result.experience.pawn[index].limit_rate != null &&
                DataManager.QuestCompleteResponse.result.experience.pawn[index].experience != null
               )
            {
                var questCompletePawn = QuestCompletePawn(defaultPartyCharaInfo.UserPawn.id);

                // experience is the gain in this quest: a before value of 1200 and an after value
                // of 1500 give 300, while totalExperience holds the starting 1200.
                resultItemData = new ResultItemData
                {
                    anim = false,
                    after = after,

                    charaInfo = defaultPartyCharaInfo,

                    maxLevel = defaultPartyCharaInfo.MaxLevel,

                    fromLevel = questCompletePawn.level.before.Value,
                    toLevel = questCompletePawn.level.after.Value,

                    fromLimit = questCompletePawn.limit_rate.before.Value,
                    toLimit = questCompletePawn.limit_rate.after.Value,

                    totalExperience = questCompletePawn.experience.before.Value,
                    experience = questCompletePawn.experience.after.Value - questCompletePawn.experience.before.Value,

                    tableViewController = this
                };

                if (questCompletePawn.matrix != null)
                {
                    for (var j = 0; j < questCompletePawn.matrix.Count; j++)
                    {
                        resultItemData.matrixExperience.Add(questCompletePawn.matrix[j].experience.Value);
                    }
                }
                else
                {
                    // Without matrix data, a two-point list is built from 100 below the starting
                    // experience to 100 above the final one, for example 1100 and 1600 for 1200 to
                    // 1500.
                    resultItemData.matrixExperience = new List<int>
                    {
                        questCompletePawn.experience.before.Value - 100,
                        questCompletePawn.experience.after.Value + 100
                    };
                }
            }
            else
            {
                Debug.Log("debug result data");
                resultItemData = OnlyAfterDataForDebug(defaultPartyCharaInfo.UserPawn, after);
            }

            // Only a crossing counts: a change from 950 to 1000 is recorded, while 1000 to 1000 is
            // not.
            if (resultItemData.fromLimit < 1000 && resultItemData.toLimit == 1000)
            {
                indexesOfLimitMax.Add(index);
            }

            tableData.Add(resultItemData);
        }

        UpdateContents();
    }

    private GiftQuestComplete_Experience_Pawn QuestCompletePawn(int? userPawnID)
    {
        // Returns the first pawn entry with a matching user_pawn_id, or null when none matches.
        if (DataManager.QuestCompleteResponse.result.experience.pawn.Any(c => c.user_pawn_id == userPawnID))
        {
            return DataManager.QuestCompleteResponse.result.experience.pawn.Find(c => c.user_pawn_id == userPawnID);
        }

        return null;
    }

    private void UpdateTableData(bool animation)
    {
        for (var i = 0; i < tableData.Count; i++)
        {
            // Rows at index six and above are left untouched.
            if (i < visibleCellCount)
            {
                if (animation)
                {
                    tableData[i].anim = true;
                }
                else
                {
                    // Without animation, the visible rows jump straight to their final state.
                    tableData[i].anim = false;
                    tableData[i].after = true;
                }
            }
        }

        UpdateContents();
    }

    protected override float CellHeightAtIndex(int index)
    {
        return base.CellHeightAtIndex(index) + 0f;

    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();

        if (DataManager.DefaultPartyInfo.PawnList != null)
        {
            LoadData(false);
        }
        else
        {
            SetDebugData(false, false);
        }
    }

    public void OnPointerDown()
    {
        CancelCountUp();
    }

    public void CallBackCountUp(setCallBackCountUp callBack)
    {
        callBackCountUp = callBack;
    }

    public void StartCountUp()
    {
        cellAnimating = true;

        UpdateTableData(true);
    }

    public void CancelCountUp()
    {
        // Cancelling does nothing unless a count-up is running; otherwise the visible rows jump to
        // their final values and the callback fires.
        if (cellAnimating)
        {
            UpdateTableData(false);
            CompleteCountUpHandler();
        }
    }

    public void CompleteCellAnimation(int cellIndex)
    {
        // The counter grows with each report even when no count-up is running; the completion
        // check below runs only while cellAnimating is true.
        cellAnimCompCount++;

        tableData[cellIndex].anim = false;
        tableData[cellIndex].after = true;

        if (!cellAnimating) return;

        Debug.Log("index" + cellIndex + ":animation End");

        // 取得できるセルのカウントが、cellの数より少ない場合
        if (tableData.Count <= visibleCellCount)
        {
            // Completion needs one report per visible row: with 4 rows all 4 must report, and with
            // 9 rows only the first 6.
            if (tableData.Count == cellAnimCompCount)
            {
                CompleteCountUpHandler();
            }
        }
        else
        {
            if (visibleCellCount == cellAnimCompCount)
            {
                CompleteCountUpHandler();
            }
        }
    }

    /// <summary>
    /// Maps a total to a step size that grows with it. For example, 750 gives 500 and 30000 gives
    /// 6000, and totals of 200000 and above give 20000.
    /// </summary>
    public float DenominatorCount(int totalCount)
    {
        if (totalCount < 500)
        {
            return 75;
        }
        else if (totalCount < 1000)
        {
            return 500;
        }
        else if (totalCount < 5000)
        {
            return 1000;
        }
        else if (totalCount < 20000)
        {
            return 4000;
        }
        else if (totalCount < 50000)
        {
            return 6000;
        }
        else if (totalCount < 100000)
        {
            return 7500;
        }
        else if (totalCount < 200000)
        {
            return 15000;
        }
        else
        {
            return 20000;
        }
    }

    private void CompleteCountUpHandler()
    {
        if (callBackCountUp != null)
        {
            callBackCountUp();
        }

        // Clearing the flag after the callback keeps CancelCountUp and later completion reports
        // from firing the callback again.
        cellAnimating = false;
    }

    public bool ExistLimitMaxPawn()
    {
        return indexesOfLimitMax.Count != 0;
    }

    public Dictionary<string, string> LimitMaxPawn()
    {
        // Each call returns the name and the limit100 bonus name of the first queued pawn and then
        // removes that pawn, so repeated calls walk through the queue; an empty queue yields an
        // empty dictionary.
        if (!ExistLimitMaxPawn()) return new Dictionary<string, string>();

        Dictionary<string, string> dicPawn = new Dictionary<string, string>() {
            {"name", DataManager.DefaultPartyInfo.PawnList[indexesOfLimitMax[0]].pawn.data.name},
            {"bonus", QuestCompletePawn(DataManager.DefaultPartyInfo.PawnList[indexesOfLimitMax[0]].id).limit100.name}
        };

        indexesOfLimitMax.RemoveAt(0);

        return dicPawn;
    }

    private void SetDebugData(bool anim, bool after)
    {
        // Nine placeholder rows with fixed values, used when the party has no pawn list; the last
        // three start in their final state.
        for (var index = 0; index < 9; index++)
        {
            if (index >= visibleCellCount)
            {
                anim = false;
                after = true;
            }
            tableData.Add(new ResultItemData
            {
                anim = anim,
                after = after,
                toLevel = 30,
                toLimit = 105,
                matrixExperience = new List<int>() { 5678, 7890 },
                totalExperience = 6000,
                experience = 400,
                tableViewController = this
            });
        }
        UpdateContents();
    }

    /// <summary>
    /// Builds a row from the pawn's current values, with no level change, a fixed experience gain
    /// of 150, and a band from 100 below to 200 above the current experience.
    /// </summary>
    private ResultItemData OnlyAfterDataForDebug(UserBox_UserPawn_TableJson pawn, bool after)
    {
        var resultItemData = new ResultItemData
        {
            anim = false,
            after = after,

            charaInfo = new CharaInfo(pawn),

            maxLevel = (int)pawn.pawn.data.level.max,

            fromLevel = (int)pawn.level_normal,

            toLevel = (int)pawn.level_normal,

            toLimit = (int)pawn.limit_rate,

            matrixExperience = new List<int>() { (int)pawn.experience - 100, (int)pawn.experience + 200 },

            totalExperience = (int)pawn.experience,
            experience = 150,

            tableViewController = this
        };

        return resultItemData;
    }
}
