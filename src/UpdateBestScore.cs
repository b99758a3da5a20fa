/*
 * Writes the best distance as a record line with one decimal, so a best of 123.46 is shown as
 * "Record: 123.5".
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpdateBestScore : Action {
    public Text UiText;

    public override ActionResult Process() {
        if (UiText == null) {
            return ActionResult.Fail;
        }

        var current = DistanceManager.Instance.BestDistance;
        UiText.text = string.Format("Record: {0:####0.0}", current);

        return ActionResult.Success;
    }
}
