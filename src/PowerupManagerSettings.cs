/*
 * Asset holding the powerup blink durations in seconds, a collect sound, and the mixer group for
 * PowerupManager's audio source.
 */
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu]
public class PowerupManagerSettings : ScriptableObject
{
	public float ActivateBlinkTime;
	public float DeactivateBlinkTime;
	public AudioClip CollectAudio;
	public AudioMixerGroup AudioMixer;
}
