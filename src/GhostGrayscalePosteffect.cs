/*
 * Turns on colour curves while the ghost powerup is active. Saturation fades to grey over the
 * first second and back to full colour over the last two.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(ColorCorrectionCurves))]
public class GhostGrayscalePosteffect : MonoBehaviour
{
    private Powerup _ghostPowerup;
    private ColorCorrectionCurves _curves;

    void Start()
    {
        _ghostPowerup = SRResources.Powerups.GhostPowerup.Load();
        _curves = GetComponent<ColorCorrectionCurves>();
    }

    void Update()
    {
        if (PowerupManager.Instance.IsPowerupActive(_ghostPowerup) == true)
        {
            _curves.enabled = true;
            var powerupActivationTime = PowerupManager.Instance.PowerupActivationTime(_ghostPowerup);
            var currentColorTime = Time.time - powerupActivationTime;
            var powerupRemainginTime = _ghostPowerup.TimeLength - currentColorTime;
            var saturation = _curves.saturation;
            // Example: 0.4 s after activation, saturation is 0.6. With 1.5 s remaining it is 0.25.
            // Between these windows the last value is kept.
            if (currentColorTime <= 1.0f) // in
            {
                saturation = 1f - currentColorTime / 1f;
            }
            // This check runs after the fade-in check, so for powerups shorter than three seconds
            // it wins where the two windows overlap.
            if (powerupRemainginTime <= 2.0f)
            {
                saturation = 1f - powerupRemainginTime / 2f;
            }
            _curves.saturation = saturation;

        }
        else
        {
            _curves.enabled = false;
        }
    }
}
