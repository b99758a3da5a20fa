/*
 * Sets this object's collider on or off whenever any of the listed powerup effects starts or ends.
 * Subscriptions are made in Awake and removed in OnDestroy. The collider keeps its authored state
 * until the first event, and after that the most recent Started or Ended event from any listed
 * effect decides it.
 */
using UnityEngine;
using TypeReferences;

public class ChangeColliderStateOnPowerupEffect : MonoBehaviour
{
    [SerializeField][ClassExtends(typeof(PowerupEffect))]
    ClassTypeReference[] PowerupEffectTypes;
    Collider _collider;
    /// <summary>
    /// When true, the collider is on while the effect runs and off after it ends. When false, both
    /// states are swapped.
    /// </summary>
    [SerializeField] bool EnabledOnPowerup = true;

    void Awake()
    {
        _collider = GetComponent<Collider>();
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
        _collider.enabled = EnabledOnPowerup;
    }

    private void Hide()
    {
        _collider.enabled = !EnabledOnPowerup;
    }
}
