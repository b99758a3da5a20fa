/*
 * Shakes the camera and plays a sound when the Player-tagged object enters this trigger, unless
 * the game is already over.
 */
using UnityEngine;

public class TrainShakeCameraEffect : MonoBehaviour
{

    //-------------------------------------------------------
    void OnTriggerEnter(Collider other)
    {
        if (GameStateEvents.Instance.State != GameState.GameOver)
        {
            if (other.gameObject.tag == "Player")
            {
                OptCameraFollow.Instance.StartShake(.2f, .5f);
                GetComponent<AudioSource>().Play();
            }
        }
    }
    //-------------------------------------------------------
}
