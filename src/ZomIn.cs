/*
 * Zooms the orthographic camera by easing its ZoomShift from 0 to ZoomShift over Duration seconds
 * while slowly turning toward the player. It reports Running until that time is up and Success
 * afterwards.
 */
using UnityEngine;

public class ZomIn : Action {
    public float Duration;
    public float ZoomShift;

    private float _timer;
    private float _startZoom = -1;
    private float _endZoom = -1;
    private CameraOrthographic _cameraOrthographic;
    private Transform _player;

    protected override void Awake() {
        base.Awake();
        _cameraOrthographic = GetComponent<CameraOrthographic>();
    }

    public override ActionResult Process() {
        if (_startZoom < 0) {
            _player = Player.Instance.transform;
        }

        if (_timer >= Duration) {
            return ActionResult.Success;
        }

        _startZoom = 0;
        _endZoom = ZoomShift;

        _cameraOrthographic.StopRotation();

        _timer += Time.deltaTime;
        // With a Duration of 2 and a ZoomShift of 4, the shift reaches 2 after one second of
        // accumulated frames.
        _cameraOrthographic.ZoomShift = Mathf.Lerp(_startZoom, _endZoom, _timer / Duration);

        if (_player != null) {
            var targetDir = (_player.position - transform.position).normalized;
            var targetRot = Quaternion.LookRotation(targetDir, transform.up);
            var currentRot = transform.rotation;

            // The camera moves only 0.5% of the way to the target rotation per call, so its turn
            // lags behind the player.
            transform.rotation = Quaternion.Lerp(currentRot, targetRot, 0.005f);
        }

        return ActionResult.Running;
    }
}
