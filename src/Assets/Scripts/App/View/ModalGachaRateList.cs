/*
 * Shows the gacha rates: a text block with one percentage line per rarity, and one cell per pawn
 * cloned from a hidden template. Show calls UpdateContent, then starts the open transition one
 * frame later, and the completion callback clears the static scroll lock. While the lock is set,
 * OnScrollPosChanged pins the list to the top, so building the cells cannot move the scroll
 * position before the modal is fully open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;
using UnityEngine;
using UnityEngine.UI;

public class ModalGachaRateList : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Text rateListText;

    [SerializeField]
    private GameObject cellParent;

    [SerializeField]
    private GameObject cellBase;

    [SerializeField]
    private ScrollRect scrollRect;

    // ----------------------------------------------
    // static variables

    private static bool isScrollLock = false;

    // ----------------------------------------------
    // public methods

    public static ModalGachaRateList Show(ModalGachaRateListOptions options = null)
    {
        // The message is null, because the body text comes from MakeRateListText in UpdateContent.
        var modalView = (ModalGachaRateList)ModalBase.Show("ModalGachaRate", "クリスタルガチャ提供割合", null, options);

        modalView.UpdateContent(options);
        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            modalView.OpenTransition(() => {
                OpenTransitionCallback();
            });
        });

        return modalView;
    }


    public void UpdateContent(ModalGachaRateListOptions options = null)
    {
        if (options != null)
        {
            // mark scroll lock
            isScrollLock = true;
            // The lock is static and so shared by every instance, and this adds the listener again
            // on each call with options.
            scrollRect.onValueChanged.AddListener(OnScrollPosChanged);

            //並び替え
            var rateList = options.rateList.OrderByDescending(c => c.rarity).ToList();

            // テキスト生成
            rateListText.text = MakeRateListText(rateList);

            // CellBase非表示
            cellBase.SetActive(false);

            // アイテムのセルを生成
            foreach (var rateTable in rateList)
            {
                // The tables are sorted by descending rarity, so the cells come out grouped with
                // the highest rarity first.
                foreach (var rateRow in rateTable.pawns)
                {
                    var cell = Instantiate(cellBase);
                    cell.SetActive(true);

                    var cellRect = cell.GetComponent<RectTransform>();
                    // Scale, size and offsets are captured before reparenting and restored after,
                    // because assigning transform.parent keeps the world transform and would
                    // otherwise change these local values.
                    var scale = cell.transform.localScale;
                    var sizeDelta = cellRect.sizeDelta;
                    var offsetMin = cellRect.offsetMin;
                    var offsetMax = cellRect.offsetMax;

                    cell.transform.parent = cellParent.transform;

                    cell.transform.localScale = scale;
                    cellRect.sizeDelta = sizeDelta;
                    cellRect.offsetMin = offsetMin;
                    cellRect.offsetMax = offsetMax;

                    // The sprite path is built from the rarity; for example, rarity 5 loads
                    // "rarity_rank5" under the common texture path.
                    GameObjectHelper.FindGameObject(cell, "ImageRarity").GetComponent<Image>().sprite
                        = Resources.Load<Sprite>(Constants.RESOURCE_COMMON_TEXTURE_PATH + String.Format("rarity_rank{0}", rateTable.rarity));
                    GameObjectHelper.FindGameObject(cell, "TextName").GetComponent<Text>().text = rateRow.name;
                }
            }
        }
    }


    /// <summary>
    /// Static, so the lambda in Show can call it; it clears the lock for every instance at once.
    /// </summary>
    public static void OpenTransitionCallback()
    {
        // release scroll lock
        isScrollLock = false;
    }


    public void OnScrollPosChanged(Vector2 scrollPos)
    {
        if (isScrollLock)
        {
            // A normalized vertical position of 1.0 is the top of the list, and the scrollbar is
            // pinned to match.
            scrollRect.verticalNormalizedPosition = 1.0f;

            if (scrollRect.verticalScrollbar != null)
            {
                scrollRect.verticalScrollbar.value = 1.0f;
            }
        }
    }


    // ----------------------------------------------
    // private methods

    private string MakeRateListText(List<Gacha_Gacha_Info_Rate_TableJson> list)
    {
        // Divides percentage by 1000 and prints it with one decimal; for example, 3000 becomes
        // "3.0%". The counter adds a newline after every line but the last: with two tables, i is
        // 0 on the first (0 < 1, newline) and 1 on the second (no newline).
        int i = 0;
        var text = string.Empty;

        foreach (var table in list)
        {
            text += String.Format("★{0}：{1:f1}%", table.rarity, table.percentage / 1000.0f);
            if (i++ < list.Count - 1)
            {
                text += "\n";
            }
        }

        return text;
    }
}
