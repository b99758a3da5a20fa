/*
 * Keeps this object visible only while the chosen powerup effect runs.
 */
using TypeReferences;
using UnityEngine;

public class EnableByPowerupEffect : MonoBehaviour
{
    [ClassExtends(typeof(PowerupEffect))]
    [SerializeField]
    ClassTypeReference PowerupEffectType;

    PowerupEffect _effect;

    void Awake()
    {
        _effect = PowerupManager.Instance.GetPowerupEffect(PowerupEffectType);
        _effect.Started += Show;
        _effect.Ended += Hide;
        // The object starts hidden even if the effect is already active, and only appears on the
        // next Started event.
        Hide();
    }

    void OnDestroy()
    {
        _effect.Started -= Show;
        _effect.Ended -= Hide;
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
