/*
 * Shows a sort-order picker. Show builds the modal titled "ソート", labels its toggles and opens it
 * at once, without the one-frame wait the other modals use. UpdateContent labels each toggle from
 * Constants.SORT_TEXT and turns on the one matching DataManager.SortType. Each OnClickToggleSortN
 * handler stores its sort type in DataManager and closes the modal through OnClickNegativeButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ModalSelectSort : ModalBase {

  public new static ModalSelectSort Show(ModalBaseOptions options = null) {
    var modalView = ModalBase.Show("ModalSelectSort", "ソート", null, options);

    (modalView as ModalSelectSort).UpdateContent(options);
    
    (modalView as ModalSelectSort).OpenTransition();
    return (modalView as ModalSelectSort);
  }

  public void UpdateContent(ModalBaseOptions options = null) {
    var toggleGroup = GameObjectHelper.FindDeep(transform, "ToggleGroup");

    // Sortボタンの名前を設定
    for (int i = 0; i < toggleGroup.transform.childCount; i++) {
      var toggle = GameObjectHelper.FindDeep(toggleGroup.transform, string.Format("ToggleSort{0}", i)).GetComponent<Toggle>();

      var label = GameObjectHelper.FindDeep(toggleGroup.transform, string.Format("LabelToggleSort{0}", i)).GetComponent<Text>();
      label.text = Constants.SORT_TEXT[i];

      // Relies on enum values lining up with toggle indices: a SortType whose underlying value is
      // 3 turns on ToggleSort3.
      if (DataManager.SortType == (Constants.SortNum)i){
        toggle.isOn = true;
      }
    }
  }

  /// <summary>
  /// Only the turn-on event acts, so the off event from the toggle being deselected neither changes
  /// the sort nor closes the modal.
  /// </summary>
  public void OnClickToggleSort0(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.ATTRIBUTE;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort1(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.RACE;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort2(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.RARITY;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort3(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.LEVEL;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort4(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.COST;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort5(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.VITAL;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort6(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.ATTACK;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort7(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.RECOVER;
      OnClickNegativeButton();
    }
  }
  public void OnClickToggleSort8(bool isOn) {
    if (isOn) {
      DataManager.SortType = Constants.SortNum.LATEST;
      OnClickNegativeButton();
    }
  }
}
