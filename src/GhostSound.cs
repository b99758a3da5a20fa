/*
 * Blends the audio mixer to the ghost snapshots over half a second when enabled, and back to the
 * normal snapshots when disabled, skipping null entries.
 */
using UnityEngine;
using UnityEngine.Audio;

public class GhostSound : MonoBehaviour
{
	public AudioMixerSnapshot[] GhostSnapshots;
	public AudioMixerSnapshot[] NormalSnapshots;

	private void OnEnable ()
	{
		foreach (var s in GhostSnapshots)
		{
			if (s != null)
			{
				s.TransitionTo(0.5f);
			}
		}
	}

	private void OnDisable ()
	{
		foreach (var s in NormalSnapshots)
		{
			if (s != null)
			{
				s.TransitionTo(0.5f);
			}
		}
	}
}
