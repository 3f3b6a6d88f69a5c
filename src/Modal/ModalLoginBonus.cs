/*
 * Shows the login bonus calendar and a detail panel for today's reward. UpdateContent finds the
 * page of days that contains today, fills one cell per day from the first reward of each day, and
 * hides the cells left over. It then shows today's first reward in the detail panel. When today
 * has several rewards, a timed loop of iTween fades cycles through them: wait 3 s, fade out, move
 * to the next reward, fade in, and repeat. iTween calls the handlers by name on this gameObject.
 * The shared fields currentBonusData, currentItemIndex and the detail objects carry state between
 * those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorroto.PriveFenClient.Sdk.Model;
using StansAssets.Animation;
using UnityEngine;
using UnityEngine.UI;

public class ModalLoginBonusOptions : ModalBaseOptions
{
    public Game_LoginBonus_TableJson loginBonus;
}

public class ModalLoginBonus : ModalBase
{
    // ----------------------------------------------
    // serialized variables

    [SerializeField]
    private Text bonusTitleText;

    [SerializeField]
    private Text dayTitleText;

    /// <summary>
    /// The number of cells is the page size used to work out which days are shown.
    /// </summary>
    [SerializeField]
    private List<GameObject> bonusIconList;

    [SerializeField]
    private GameObject bonusDetailObject;


    // ----------------------------------------------
    // private variables

    private GameObject detailCharaIconObject;
    private GameObject detailItemIconObject;
    private Text detailCountText;
    /// <summary>
    /// Today's entry; the detail panel cycles through its bonus list.
    /// </summary>
    private Login_bonus_Bonus_list_DataJson currentBonusData;
    /// <summary>
    /// Index into currentBonusData.bonus, shared by SetDetailItemDisplay and
    /// UpdateAlphaValueHandler so that both work on the same reward.
    /// </summary>
    private int currentItemIndex = 0;


    // ----------------------------------------------
    // public methods

    public static ModalLoginBonus Show(ModalLoginBonusOptions options = null)
    {
        var modalView = ModalBase.Show("ModalLoginBonus", "ログインボーナス", null, options);

        ((ModalLoginBonus)modalView).UpdateContent(options);
        // Delegate method call after processing delayed by one frame to load of self image.
        CoroutineCommon.CallWaitForOneFrame(() => {
            ((ModalLoginBonus)modalView).OpenTransition();
        });

        return (ModalLoginBonus)modalView;
    }


    public void UpdateContent(ModalLoginBonusOptions options = null)
    {
        if (options != null)
        {
            // get the number of bonus items to display
            var displayItemCount = this.bonusIconList.Count;

            // set title text
            this.bonusTitleText.text = TextUtil.TextYellow(options.loginBonus.name);

            // get bonus series
            var dayCount = options.loginBonus.last_bonus.source_id.Value;
            // source_id is used as today's 1-based day number, both here and for the paging and
            // the detail entry below.
            this.dayTitleText.text = TextUtil.TextYellow(String.Format("{0}日目", dayCount));

            // get bonus data
            var bonusList = options.loginBonus.data.bonus_list.OrderBy(c => c.day).ToList();

            // calculate bonus data range
            var startIndex = ((options.loginBonus.last_bonus.source_id.Value - 1) / displayItemCount) * displayItemCount;
            var endIndex = (bonusList.Count > startIndex + displayItemCount) ? startIndex + displayItemCount : bonusList.Count;

            // create bonus display
            var cellIndex = 0;
            for (var i = startIndex; i < endIndex; i++)
            {
                // prepare display
                var charaIconObject = GameObjectHelper.FindDeep(this.bonusIconList[cellIndex], "CharaIcon");
                var itemIconObject = GameObjectHelper.FindDeep(this.bonusIconList[cellIndex], "ItemIcon");

                // get present type
                var type = Constants.PresentTypeDictonary[bonusList[i].bonus[0].type];

                // display item image
                if (type == Constants.PresentTypeNum.CHARA)
                {
                    charaIconObject.SetActive(true);
                    itemIconObject.SetActive(false);

                    // set chara icon
                    CharaIcon displayCharaIcon = charaIconObject.GetComponent<CharaIcon>();
                    ComUtil.SetCharaIcon(displayCharaIcon, bonusList[i].bonus[0].item_id.Value);
                }
                else
                {
                    charaIconObject.SetActive(false);
                    itemIconObject.SetActive(true);

                    // get item image
                    var itemImage = GameObjectHelper.FindGameObject(itemIconObject, "ImageItem").GetComponent<Image>();

                    // set item image
                    ComUtil.SetItemIcon(itemImage, type, bonusList[i].bonus[0].item_id.Value);
                }

                // display item count
                var countText = GameObjectHelper.FindDeep(this.bonusIconList[cellIndex], "TextCount").GetComponent<Text>();
                countText.text = String.Format("x{0}", bonusList[i].bonus[0].amount);

                // hide ImageGet
                if (i >= dayCount)
                {
                    GameObjectHelper.FindDeep(this.bonusIconList[cellIndex], "ImageGet").SetActive(false);
                }

                cellIndex += 1;
            }

            // hide remain cells
            for (var i = cellIndex; i < displayItemCount; i++)
            {
                GameObjectHelper.FindDeep(this.bonusIconList[i], "CharaIcon").SetActive(false);
                GameObjectHelper.FindDeep(this.bonusIconList[i], "TextCount").SetActive(false);
                GameObjectHelper.FindDeep(this.bonusIconList[i], "ImageGet").SetActive(false);
                GameObjectHelper.FindDeep(this.bonusIconList[i], "ImageFrame").SetActive(false);
                GameObjectHelper.FindDeep(this.bonusIconList[i], "ImageItem").SetActive(false);
            }


            // display last bonus detail
            this.currentBonusData = bonusList[dayCount - 1];
            this.currentItemIndex = 0;
            this.detailCharaIconObject = GameObjectHelper.FindDeep(this.bonusDetailObject, "CharaIcon");
            this.detailItemIconObject = GameObjectHelper.FindDeep(this.bonusDetailObject, "ItemIcon");
            GameObjectHelper.FindDeep(this.bonusDetailObject, "TextCount").SetActive(false);   // hide complete count text
            this.SetDetailItemDisplay(this.currentItemIndex);

            // calculate change interval
            if (this.currentBonusData.bonus.Count > 1)
            {
                this.CompleteItemFadeinHandler();
            }
        }
    }


    // ----------------------------------------------
    // private methods

    private void SetDetailItemDisplay(int index)
    {
        var type = Constants.PresentTypeDictonary[this.currentBonusData.bonus[index].type];

        if (type == Constants.PresentTypeNum.CHARA)
        {
            // hide item image
            GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageBase").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageFrame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageItem").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

            // set chara icon
            CharaIcon charaIcon = this.detailCharaIconObject.GetComponent<CharaIcon>();
            ComUtil.SetCharaIcon(charaIcon, this.currentBonusData.bonus[index].item_id.Value);
        }
        else
        {
            // hide chara image
            CharaIcon charaIcon = this.detailCharaIconObject.GetComponent<CharaIcon>();
            charaIcon.IconImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            charaIcon.NumberText.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

            // get item image
            var itemImage = GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageItem").GetComponent<Image>();

            // set item image
            ComUtil.SetItemIcon(itemImage, type, this.currentBonusData.bonus[index].item_id.Value);
        }

        this.detailCountText = GameObjectHelper.FindDeep(this.bonusDetailObject, "TextBonusCount").GetComponent<Text>();
        this.detailCountText.text = String.Format("{0}{1}",
                                                  ComUtil.MakeItemTitleText(type, Constants.TextColorNum.WHITE, this.currentBonusData.bonus[index].item_id.Value),
                                                  ComUtil.MakeItemCountText(type, Constants.TextColorNum.BLUE, this.currentBonusData.bonus[index].amount.Value, this.currentBonusData.bonus[index].item_id.Value));
    }


    // ----------------------------------------------
    // callback methods

    private void CompleteItemFadeinHandler()
    {
        // The this != null check uses Unity's overloaded equality, which is false once the object
        // is destroyed, so the wait does not start a tween on a closed modal.
        CoroutineCommon.CallWaitForSeconds(3.0f, () => {
            if (this != null)
            {
                // iTween sends the onupdate and oncomplete handlers by name to this gameObject,
                // which is how these private methods are reached. Finishing the fade-out leads to
                // CompleteItemFadeoutHandler.
                iTween.ValueTo(this.bonusDetailObject, iTween.Hash("from", 1.0f,
                                                                   "to", 0.0f,
                                                                   "time", Constants.ANIMATION_TIME,
                                                                   "onupdate", "UpdateAlphaValueHandler",
                                                                   "onupdatetarget", this.gameObject,
                                                                   "oncomplete", "CompleteItemFadeoutHandler",
                                                                   "oncompletetarget", this.gameObject));
            }
        });
    }


    private void CompleteItemFadeoutHandler()
    {
        if (this != null)
        {
            // Wraps around the list. For example, with 3 rewards, index 2 moves to (2 + 1) % 3 =
            // 0.
            this.currentItemIndex = (this.currentItemIndex + 1) % this.currentBonusData.bonus.Count;
            this.SetDetailItemDisplay(this.currentItemIndex);

            // The fade-in completes into CompleteItemFadeinHandler, which closes the loop for as
            // long as the object exists.
            iTween.ValueTo(this.bonusDetailObject, iTween.Hash("from", 0.0f,
                                                               "to", 1.0f,
                                                               "time", Constants.ANIMATION_TIME,
                                                               "onupdate", "UpdateAlphaValueHandler",
                                                               "onupdatetarget", this.gameObject,
                                                               "oncomplete", "CompleteItemFadeinHandler",
                                                               "oncompletetarget", this.gameObject));
        }
    }


    /// <summary>
    /// Called on every tween step. It applies the alpha to the current reward's images and to the
    /// count text; for a character reward, only IconImage fades.
    /// </summary>
    private void UpdateAlphaValueHandler(float alpha)
    {
        if (this != null)
        {
            var type = Constants.PresentTypeDictonary[this.currentBonusData.bonus[this.currentItemIndex].type];
            if (type == Constants.PresentTypeNum.CHARA)
            {
                var icon = this.detailCharaIconObject.GetComponent<CharaIcon>();
                icon.IconImage.color = new Color(1.0f, 1.0f, 1.0f, alpha);
            }
            else
            {
                GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageBase").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
                GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageFrame").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
                GameObjectHelper.FindGameObject(this.detailItemIconObject, "ImageItem").GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, alpha);
            }

            this.detailCountText.color = new Color(1.0f, 1.0f, 1.0f, alpha);
        }
    }
}
