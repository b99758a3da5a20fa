/*
 * Plays its AudioSource whenever the linked CarStop is not decelerating and stops it while it is.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayOnCarMove : MonoBehaviour
{
    //------------------------------------------------------
    public CarStop CarStop;

    private AudioSource _audioSource;
    //-------------------------------------------------------
    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (CarStop.IsDecelerating)
        {
            _audioSource.Stop();
        }
        else
        {
            // Play is called only when the source is idle, so the clip restarts after a stop or
            // after it ends rather than every frame.
            if (!_audioSource.isPlaying)
            {
                _audioSource.Play();
            }
        }
    }
}
