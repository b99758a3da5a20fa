/*
 * Plays a mesh flipbook by swapping the MeshFilter's shared mesh at _fps frames per second.
 * Elapsed time builds up in Update and is spent in whole frame steps, so frame timing does not
 * depend on the render rate. Awake can start the loop at a random frame.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class MeshFrameAnimation : MonoBehaviour
{
    [SerializeField]
    private float _fps = 10f;
    [SerializeField]
    private Mesh[] _frames;
    [SerializeField]
    private bool _startFromRandomFrame;

    private MeshFilter _meshFilter;
    private int _currentFrame;
    private float _elapsedTime;

    private void Awake()
    {
        _meshFilter = GetComponent<MeshFilter>();

        if (_startFromRandomFrame)
        {
            // Random.Range with int bounds excludes the maximum, so the result is a valid index.
            _currentFrame = Random.Range(0, _frames.Length);
            UpdateFrame();
        }
    }

    private void Update()
    {
        _elapsedTime += Time.deltaTime;

        // Advances one frame for each full 1/_fps period built up; at 10 fps with a deltaTime of
        // 0.25, two frames advance and 0.05 s carries over.
        while (_elapsedTime >= 1f / _fps)
        {
            _currentFrame++;
            _elapsedTime -= 1f / _fps;
        }

        // Wraps the counter back to the start of the loop, so the animation repeats.
        if (_currentFrame >= _frames.Length)
        {
            _currentFrame -= _frames.Length;
        }

        UpdateFrame();
    }

    private void UpdateFrame()
    {
        // The clamp keeps the array index within bounds whatever value the counter holds.
        _meshFilter.sharedMesh = _frames[Mathf.Clamp(_currentFrame, 0, _frames.Length - 1)];
    }
}
