/*
 * Feeds the current distance into the Counter under the KmUI-tagged object. Once the run passes a
 * positive best distance, it fades the TopKm text to half alpha, one time only.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UpdateKmText : Action {
    private Counter _uiText;
    private bool _faded;

    public override ActionResult Process() {
        // The first call only looks up the Counter and reports Fail.
        if (_uiText == null) {
            _uiText = GameObject.FindGameObjectWithTag("KmUI").GetComponentInChildren<Counter>();
            return ActionResult.Fail;
        }

        var current = DistanceManager.Instance.CurrentDistance;
        _uiText.Value = current;

        var best = DistanceManager.Instance.BestDistance;
        if (best < current && !_faded && best > 0) {
            _faded = true;
            GameObject.Find("TopKm").GetComponent<Text>().DOFade(0.5f, 0.5f);
        }

        return ActionResult.Success;
    }
}
