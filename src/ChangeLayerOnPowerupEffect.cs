/*
 * Moves this object to LayerOnEffect while any listed powerup effect runs, and back to its
 * starting layer when one ends. Each effect is looked up through PowerupManager both for
 * subscribing in Awake and for unsubscribing in OnDestroy.
 */
using Database.Common.Constants;
using DG.Tweening;
using TypeReferences;
using UnityEngine;

public class ChangeLayerOnPowerupEffect : MonoBehaviour
{
    [ClassExtends(typeof(PowerupEffect))]
    [SerializeField]
    ClassTypeReference[] PowerupEffectTypes;

    [SerializeField]
    SingleUnityLayer LayerOnEffect;

    private int _defaultLayer;

    void Awake()
    {
        // The layer is captured before any subscription, so Hide restores the authored layer
        // rather than one set by Show.
        _defaultLayer = gameObject.layer;

        foreach (var type in PowerupEffectTypes)
        {
            var effect = PowerupManager.Instance.GetPowerupEffect(type);
            effect.Started += Show;
            effect.Ended += Hide;
        }
    }

    void OnDestroy()
    {
        foreach (var type in PowerupEffectTypes)
        {
            var effect = PowerupManager.Instance.GetPowerupEffect(type);
            effect.Started -= Show;
            effect.Ended -= Hide;
        }
    }

    private void Show()
    {
        gameObject.layer = LayerOnEffect.LayerIndex;
    }

    private void Hide()
    {
        gameObject.layer = _defaultLayer;
    }
}
