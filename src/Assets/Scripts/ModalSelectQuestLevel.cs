/*
 * Shows a quest level-selection modal. Show creates the view through ModalBase, fills it with
 * UpdateContent, then starts the open transition one frame later. UpdateContent writes the
 * optional time and each level's values into the prefab's level panels, and stores the callback
 * that OnClickLevelButton calls with the chosen index once the close transition has run. During
 * the tutorial a pointer arrow is shown and the close button is stripped of its listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dorroto.PriveFenClient.PuzzleGame;

public class ModalSelectQuestLevel : ModalBase {

  [SerializeField] private Text timeText;
  [SerializeField] private List<GameObject> levelInfo;
  [SerializeField] private Button closeButton;
  [SerializeField] private GameObject tutorialArrowImage;

  private System.Action<int> buttonDelegate = null;

  public new static ModalSelectQuestLevel Show(string title, ModalSelectQuestLevelOptions options = null) {
    var modalView = ModalBase.Show("ModalSelectQuestLevel", title, null, options);

    (modalView as ModalSelectQuestLevel).UpdateContent(options);

    // The open transition is deferred one frame through CoroutineCommon, after the content has
    // been filled in.
    CoroutineCommon.CallWaitForOneFrame(() => (modalView as ModalSelectQuestLevel).OpenTransition());
    return (modalView as ModalSelectQuestLevel);
  }

  public void UpdateContent(ModalSelectQuestLevelOptions options = null) {
    // チュートリアル時
    tutorialArrowImage.SetActive(DataManager.IsTutorial);
    // In the tutorial the close button loses all its listeners, so tapping it does nothing and the
    // level buttons remain the way out.
    if (DataManager.IsTutorial) {
      
      // 矢印
      TutorialArrowImage tutorialArrowImageClass = tutorialArrowImage.GetComponent<TutorialArrowImage>();
      tutorialArrowImageClass.SetArrowPos(new Vector3(0, 40, 90), true);

      // クローズボタン
      closeButton.onClick.RemoveAllListeners();
    }
    
    if (options != null) {
      if (options.time != null) {
        timeText.gameObject.SetActive(true);
        timeText.text = options.time;
      } else {
        timeText.gameObject.SetActive(false);
      }
      
      // A null delegate leaves any previously stored callback in place.
      if (options.buttonDelegate != null) {
        this.buttonDelegate = options.buttonDelegate;
      }
      
      if (options.levelInfo != null) {
        for (int i = 0; i < options.levelInfo.Count; i++) {
          // Entries beyond the available panels are ignored: 4 entries with 3 panels fill panels 0
          // to 2. Panels past the entry count are not hidden here.
          if (levelInfo.Count <= i) { break; }
          
          levelInfo[i].SetActive(true);
          if (options.levelInfo[i].level != null) {
            GameObjectHelper.FindDeep(levelInfo[i], "TextLevel").GetComponent<Text>().text = options.levelInfo[i].level;
          }
          GameObjectHelper.FindDeep(levelInfo[i], "TextVitalValue").GetComponent<Text>().text = options.levelInfo[i].vital.ToString();
          GameObjectHelper.FindDeep(levelInfo[i], "TextBattleCountValue").GetComponent<Text>().text = options.levelInfo[i].battle.ToString();
          Text conditionText = GameObjectHelper.FindDeep(levelInfo[i], "TextCondition").GetComponent<Text>();
          // A null or empty condition hides the condition text's parent object, not just the text.
          if (string.IsNullOrEmpty(options.levelInfo[i].condition)) {
            conditionText.transform.parent.gameObject.SetActive(false);
          } else {
            conditionText.transform.parent.gameObject.SetActive(true);
            conditionText.text = TextUtil.TextYellow("条件：" + options.levelInfo[i].condition);
          }
          
          GameObjectHelper.FindDeep(levelInfo[i], "ImageClear").SetActive(options.levelInfo[i].isClear);
          GameObjectHelper.FindDeep(levelInfo[i], "ImageNew").SetActive(options.levelInfo[i].isNew);
        }
      }
    }
  }

  /// <summary>
  /// The index comes from the level button and is passed unchanged to the stored callback after
  /// closing.
  /// </summary>
  public void OnClickLevelButton(int index) {
    SoundManager.PlaySE(SeNum.UI_TAP);
    CloseTransition(() => {
      buttonDelegate(index);
    });
  }
}
