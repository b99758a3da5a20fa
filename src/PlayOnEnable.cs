/*
 * Plays the attached AudioSource each time the object is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayOnEnable : MonoBehaviour
{
    private AudioSource _audioSource;
    //----------------------------------------------------------
    void Awake()
    {
        // Cached in Awake, which runs before the first OnEnable, so the source is ready when
        // OnEnable plays it.
        _audioSource = GetComponent<AudioSource>();
    }
    //-----------------------------------------------------------
    void OnEnable()
    {
        _audioSource.Play();
    }
    //------------------------------------------------------------
}
