/*
 * Shows the coin balance from CoinsManager as plain text; Process fails when no Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateBalanceText : Action {
    public Text UiText;

    public override ActionResult Process() {
        if (UiText == null) {
            return ActionResult.Fail;
        }

        Refresh();

        return ActionResult.Success;
    }

    /// <summary>
    /// Repeats the null check so it can be called on its own, outside Process.
    /// </summary>
    public void Refresh() {
        if (UiText == null) {
            return;
        }

        var balance = CoinsManager.Instance.Coins;

        UiText.text = string.Format("{0}", balance);
    }
}
