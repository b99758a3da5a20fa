// Stand-in for Unity's audio (not the engine): sources, clips and mixers keep state; nothing is heard.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, length = (float)lengthSamples / frequency }; }
	}

	public class AudioSource : Behaviour
	{
		bool m_Playing;
		float m_Start;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		// Playing from Play until Stop, or until the clip has run out when not looping (unscaled time).
		public bool isPlaying { get { return m_Playing && clip != null && (loop || Time.unscaledTime - m_Start < clip.length); } }
		// The clips PlayOneShot was given, in order (stand-in only).
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { m_Playing = true; m_Start = Time.unscaledTime; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { m_Playing = false; }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		// The snapshot last transitioned to (stand-in only).
		public AudioMixerSnapshot currentSnapshot { get; internal set; }
		public bool SetFloat(string name, float value) { m_Floats[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return m_Floats.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object { }

	public class AudioMixerSnapshot : Object
	{
		internal AudioMixerSnapshot() { }
		public AudioMixer audioMixer { get; internal set; }
		public void TransitionTo(float timeToReach) { audioMixer.currentSnapshot = this; }
	}
}
