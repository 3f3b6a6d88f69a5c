/*
 * Shows a modal displaying the account migration code and user code. Show builds it titled
 * "引き継ぎコード", writes both codes, and opens it one frame later.
 */
using UnityEngine;
using UnityEngine.UI;
using Dorroto.PriveFenClient.PuzzleGame;

public class ModalTakeoverCodeOptions : ModalBaseOptions {
  public string migrationCode;
  public string userCode;
}

public class ModalTakeoverCode : ModalBase {

  [SerializeField] private Text migrationCodeText;
  [SerializeField] private Text userCodeText;

  public new static ModalTakeoverCode Show(ModalTakeoverCodeOptions options = null) {
    var modalView = ModalBase.Show("ModalTakeoverCode", "引き継ぎコード", null, options);

    (modalView as ModalTakeoverCode).UpdateContent(options);

    CoroutineCommon.CallWaitForOneFrame(() => (modalView as ModalTakeoverCode).OpenTransition());
    return (modalView as ModalTakeoverCode);
  }

  public void UpdateContent(ModalTakeoverCodeOptions options = null){
    // With null options both text fields keep whatever the prefab holds; otherwise each code is
    // wrapped by TextUtil.TextYellow.
    if (options != null) {
      migrationCodeText.text = TextUtil.TextYellow(options.migrationCode);
      userCodeText.text = TextUtil.TextYellow(options.userCode);
    }
  }
}
