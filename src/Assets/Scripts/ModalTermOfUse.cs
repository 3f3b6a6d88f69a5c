/*
 * Shows the terms-of-use modal, whose term button runs a caller-supplied callback, after the close
 * transition when useAutoClose is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ModalTermOfUseOptions : ModalBaseOptions {
  public System.Action termButtonDelegate;
}

public class ModalTermOfUse : ModalBase {
  [SerializeField] private Button termButton;
  private System.Action termButtonDelegate = null;

  public new static ModalTermOfUse Show(ModalTermOfUseOptions options = null) {
    var modalView = ModalBase.Show("ModalTermOfUse", "ギフトプラネット利用規約", null, options);

    (modalView as ModalTermOfUse).UpdateContent(options);

    CoroutineCommon.CallWaitForOneFrame(() => (modalView as ModalTermOfUse).OpenTransition());
    return (modalView as ModalTermOfUse);
  }

  public void UpdateContent(ModalTermOfUseOptions options = null){
    if (options != null) {
      if (options.termButtonDelegate != null) {// 利用規約ボタン
        this.termButtonDelegate = options.termButtonDelegate;
        // Clearing listeners first keeps repeated UpdateContent calls from stacking handlers on
        // the button.
        termButton.onClick.RemoveAllListeners();
        termButton.onClick.AddListener(delegate {
          OnClickTermButton();
        });
      }
    
    }
  }

  public void OnClickTermButton() {
    // With auto-close the callback is handed to CloseTransition; otherwise it is called directly,
    // and only when one was set.
    if (useAutoClose) {
      CloseTransition(termButtonDelegate);
    }
    else {
      if (termButtonDelegate != null) {
        termButtonDelegate();
      }
    }
  }
}
