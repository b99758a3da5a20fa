/*
 * Animates a UFO with endless DOTween loops: a linear spin, a vertical bob, and, when an engine
 * light is set, a pulsing light scale and alpha. Start creates the tweens and keeps them in
 * fields, and Crash kills them all when the car crashes.
 */
using DG.Tweening;
using UnityEngine;

public class UFOView : MonoBehaviour, ICrashEventHandler {

    [SerializeField]
    private float _rotationsPerSecond = 1f;
    [SerializeField]
    private float _levitateFrequency = 1f;

    [SerializeField]
    private SpriteRenderer _engineLight;
    
    private Tweener _rotationTween;
    private Tweener _levitateTween;
    private Tweener _engineLightSizeTween;
    private Tweener _engineColorTween;

    private void Start() {
        // SetRelative adds 360 degrees of yaw per loop, one turn every 1/_rotationsPerSecond
        // seconds; for example, 2 rotations per second gives 0.5 s.
        _rotationTween = transform.DOLocalRotate(new Vector3(0, 360), 1 / _rotationsPerSecond, RotateMode.FastBeyond360).SetRelative().SetLoops(-1).SetEase(Ease.Linear);
        // Moves back and forth between the starting local y and 0.5, one leg per
        // 1/_levitateFrequency seconds.
        _levitateTween = transform.DOLocalMoveY(0.5f, 1 / _levitateFrequency).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        if( _engineLight != null ) {
            // The light scale pulses between two-thirds of its original size and the original
            // size.
            _engineLightSizeTween = _engineLight.transform.DOScale(_engineLight.transform.localScale, 1 / _levitateFrequency).ChangeStartValue(_engineLight.transform.localScale / 1.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
            var startColor = _engineLight.color;
            var endColor = startColor;
            endColor.a = 0.5f;
            // The alpha fades between the sprite's own alpha and 0.5 in step with the bob.
            _engineColorTween = _engineLight.DOColor(endColor, 1 / _levitateFrequency).ChangeStartValue(startColor).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
        }
    }

    public void Crash(CrashReason reason) {
        _rotationTween.Kill();
        _levitateTween.Kill();
        _engineLightSizeTween.Kill();
        _engineColorTween.Kill();
    }
}
