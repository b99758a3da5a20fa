/*
 * Mutes the shared MusicManager instance when Mute is called.
 */
using UnityEngine;

public class MuteMusic : MonoBehaviour {
    public void Mute () {
        MusicManager.Instance.Mute = true;
    }
}
