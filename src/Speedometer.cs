/*
 * Drives a needle and two groups of dial images from the main car's speed, and hides the dial 4.3
 * seconds after game over. The needle eases toward the angle for the current speed, and the images
 * are tinted from that eased angle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Speedometer : MonoBehaviour
{
    //---------------------------------------------------------------
    [SerializeField]
    private float _minAngle;
    [SerializeField]
    private float _maxAngle;
    [SerializeField]
    private float _maxGameSpeed;
    [SerializeField]
    private RectTransform _arrow;
    [SerializeField]
    private RectTransform _arrowShadow;
    [SerializeField]
    private Image[] _leftParts;
    [SerializeField]
    private Image[] _rightParts;
    [SerializeField]
    private Color _darkenColor;

    private float _currentAngle;
    //---------------------------------------------------------------
    void Start()
    {
        // Angles are stored negated, so the needle starts at the minimum-speed position.
        _currentAngle = -_minAngle;
        GameStateEvents.Instance.GameOver += OnGameOver;
    }
    //---------------------------------------------------------------
    void OnDestroy()
    {
        GameStateEvents.Instance.GameOver -= OnGameOver;
    }
    //-------------------------------------------------------------
    void OnGameOver(string reason)
    {
        StartCoroutine(Hide());
    }
    //-------------------------------------------------------------
    IEnumerator Hide()
    {
        yield return new WaitForSeconds(4.3f);
        GetComponent<AppearHideTween>().Hide(true);
    }
    //-------------------------------------------------------------
    void Update()
    {
        // Lerp clamps its fraction, so speeds above _maxGameSpeed pin the needle at _maxAngle;
        // with min 0, max 180 and half speed the target is -90.
        float targetAngle = -Mathf.Lerp(_minAngle,
                                        _maxAngle,
                                        MainCar.Instance.LogicBody.GetComponent<CarMove>().Speed /
                                        _maxGameSpeed);
        // Each frame closes a share of the remaining gap equal to 3 × deltaTime, about 6% at 0.02
        // s, so the needle slows as it nears the target.
        _currentAngle = Mathf.MoveTowards(_currentAngle , targetAngle, Mathf.Abs(_currentAngle - targetAngle)
                                                                       * 3f * Time.deltaTime);
        _arrow.localEulerAngles = Vector3.forward * _currentAngle;
        _arrowShadow.localEulerAngles = _arrow.localEulerAngles;
        foreach (var image in _leftParts)
        {
            // The fraction runs from 0 at _minAngle to 1 at _maxAngle, so left parts darken as
            // speed rises while right parts brighten; Color.Lerp clamps values outside that range.
            image.color = Color.Lerp(
                Color.white,
                _darkenColor,
                (-_currentAngle - _minAngle) / Mathf.Abs(_maxAngle - _minAngle));
        }
        foreach (var image in _rightParts)
        {
            image.color = Color.Lerp(
                _darkenColor,
                Color.white,
                (-_currentAngle - _minAngle) / Mathf.Abs(_maxAngle - _minAngle));
        }
    }
    //---------------------------------------------------------------
}
