/*
 * Keeps one persistent music player whose volume fades between 0 and Volume when the combined play
 * state changes. Music plays only when it is enabled in the saved prefs and not muted. Since
 * _muted starts true, the music stays silent until something clears Mute. AdMute separately sets
 * the mixer's MainVolume to -80 dB.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Audio;

public class MusicManager : MonoBehaviour
{
    public AudioMixer MainMixer;

    public float FadeTime;
    public float Volume;

    public static MusicManager Instance { get; private set; }

    public bool MusicEnabled
    {
        get { return PlayerPrefs.GetInt("MusicEnabled", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("MusicEnabled", value ? 1 : 0);
            SwitchMusic();
        }
    }

    public bool Mute
    {
        get { return _muted; }
        set
        {
            _muted = value;
            SwitchMusic();
        }
    }

    public bool AdMute
    {
        get { return _adMute; }
        set
        {
            _adMute = value;
            MainMixer.SetFloat("MainVolume", value ? -80 : 0);
        }
    }

    public bool MusicShouldPlay
    {
        get { return !_muted && MusicEnabled; }
    }

    private AudioSource _source;

    private bool _wasPlaying;

    private bool _adMute;

    private bool _muted = true;

    void Awake()
    {
        // A second copy, for example one created when the scene loads again, destroys itself so
        // the first one keeps playing.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(this.gameObject);

        _source = GetComponent<AudioSource>();
        _source.volume = MusicShouldPlay ? Volume : 0;
        _wasPlaying = MusicShouldPlay;
    }

    private void SwitchMusic()
    {
        // Only a change in the combined state starts a fade; for example, muting while music is
        // disabled does nothing.
        if (_wasPlaying == MusicShouldPlay)
            return;

        _wasPlaying = MusicShouldPlay;
        // Stopping by name halts a fade that is still running, so the new fade takes over in the
        // other direction.
        StopCoroutine("Fade");
        StartCoroutine("Fade");
    }

    private IEnumerator Fade()
    {
        float elapsedTime = 0;

        while (elapsedTime < FadeTime)
        {
            elapsedTime += Time.unscaledDeltaTime;
            // Progress runs from 0 to 1 in unscaled time; when fading out it is inverted, so the
            // volume falls from Volume to 0.
            float fade = elapsedTime / FadeTime;
            if (!MusicShouldPlay)
                fade = 1 - fade;
            _source.volume = fade * Volume;
            yield return null;
        }
        // Sets the exact end volume because the last step can overshoot; with a FadeTime of zero
        // or less the loop is skipped and this line sets the volume at once.
        _source.volume = MusicShouldPlay ? Volume : 0;
    }
}
