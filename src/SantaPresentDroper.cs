/*
 * Plays a random Santa clip, then waits frame by frame until this object is _activateDistance
 * ahead of the main car's logic position along z, and activates the Santa powerup if a game is
 * running.
 */
using UnityEngine;
using System.Collections;

public class SantaPresentDroper : MonoBehaviour
{
    //---------------------------------------------------------------
    [SerializeField]
    private Powerup _santaPowerup;
    [SerializeField]
    private float _activateDistance;

    [SerializeField]
    private AudioSource _activateSound;
    [SerializeField]
    private AudioClip[] _santaClips;
    //---------------------------------------------------------------
    IEnumerator Start()
    {
        GetComponent<AudioSource>().clip = _santaClips[Random.Range(0, _santaClips.Length)];
        // The delay is given in samples at 44100 Hz, so the clip starts one second later.
        GetComponent<AudioSource>().Play(44100);
        while (transform.position.z < MainCar.Instance.CurrentLogicPosition.z + _activateDistance)
            yield return null;
        if (GameStateEvents.Instance.IsGameStarted)
        {
            _activateSound.Play();
            PowerupManager.Instance.ActivatePowerup(_santaPowerup);
        }
    }
    //--------------------------------------------------------------
}
