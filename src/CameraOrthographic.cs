/*
 * Places an orthographic camera in each LateUpdate at RoadPosition along world Z. Offset, rotation
 * and size come from the landscape or portrait parameter set chosen by the current screen shape.
 * ZoomShift adds to the size, and StartShake adds a random jitter that decays to zero over one
 * second.
 */
using UnityEngine;
using DG.Tweening;

public class CameraOrthographic : MonoBehaviour
{
    public float MaxShake;
    public CameraParameters PortraitParameters;
    public CameraParameters LandscapeParameters;

    public float ZoomShift { get; set; }

    public CameraParameters CurrentParameters
    {
        // Square screens count as portrait, since only a width strictly greater than the height
        // selects landscape.
        get { return Screen.width > Screen.height ? LandscapeParameters : PortraitParameters; }
    }

    private Camera _camera;

    public float ShakeAmount { get; set; }

    [System.Serializable]
    public class CameraParameters
    {
        public Vector3 Offset;
        public Vector3 Rotation;

        public float OrthographicSize;
        public float MaxGap;
    }

    private bool _stopRotation;

    public float RoadPosition { get; set; }

    void Start()
    {
        _camera = GetComponent<Camera>();
    }

    public void StopRotation()
    {
        _stopRotation = true;
    }

    void LateUpdate()
    {
        _camera.orthographicSize = CurrentParameters.OrthographicSize + ZoomShift;
        transform.position = Vector3.forward * RoadPosition + CurrentParameters.Offset + Shake();
        // After StopRotation is called, the angles keep their last value while position and size
        // go on updating.
        if (!_stopRotation)
        {
            transform.eulerAngles = CurrentParameters.Rotation;
        }
    }

    private Vector3 Shake()
    {   
        // Each axis gets a value from 0 to ShakeAmount, so the jitter only pushes in the positive
        // direction; when ShakeAmount is 0 the offset is zero.
        return new Vector3(Random.Range(0, ShakeAmount), Random.Range(0,ShakeAmount), Random.Range(0,ShakeAmount));
    }

    public void StartShake()
    {
        // Tweens ShakeAmount from MaxShake down to 0 over one second of normal game time.
        DOTween.To(() => ShakeAmount, (value) => ShakeAmount = value, 0, 1).ChangeStartValue(MaxShake);
    }
}
