/*
 * Shows the stored coin balance plus the blackboard's current Scores, so 40 coins and 5 scores are
 * displayed as 45.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpdateCoinsText : Action {
    public Text UiText;

    public override ActionResult Process() {
        if (UiText == null) {
            return ActionResult.Fail;
        }

        int scores = blackboard.GetValue<int>("Scores");
        var balance = CoinsManager.Instance.Coins;

        var sum = (balance + scores).ToString();
        // A changed value makes the text pulse to 110% scale and back, 0.1 seconds each way.
        if (UiText.text != sum) {

            UiText.transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.1f)
                .ChangeStartValue( new Vector3(1,1,1)).SetLoops(2, LoopType.Yoyo);
        }

        UiText.text = sum;
        return ActionResult.Success;
    }
}
