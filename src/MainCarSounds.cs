/*
 * Drives the car's audio through two AudioSources it adds to itself. One loops engine clips (idle
 * or move) or plays the speed-up and slow-down clips once. The other plays steer, crash and revive
 * sounds over it. Each frame it picks the engine clip from CarMove speed and CarInput. A Crashed
 * event plays the crash sound once and stops the engine audio.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MainCarSounds : MonoBehaviour
{
    public AudioClip SteerClip;
    public AudioClip SpeedUpClip;
    public AudioClip SlowDownClip;
    public AudioClip IdleClip;
    public AudioClip MoveClip;
    public AudioClip CrashClip;
    public AudioClip ReviveClip;
    public AudioMixerGroup soundGroup;

    public float Volume;
    public float OneShotVolume;

    private AudioSource _audio;
    private AudioSource _oneShotSource;

    private CarInput _input;
    private CarMove _move;
    private CarSteer _steer;
    private bool _crashPlayed;
    private MainCar _mainCar;

    private void OnEnable()
    {
        GameStateEvents.Instance.Crashed += OnGameOver;
    }

    private void OnDisable()
    {
        GameStateEvents.Instance.Crashed -= OnGameOver;
    }

    /// <summary>
    /// Volume and OneShotVolume are read only here, so changing them later has no effect on the
    /// sources already created.
    /// </summary>
    void Awake()
    {
        _audio = gameObject.AddComponent<AudioSource>();
        _audio.outputAudioMixerGroup = soundGroup;
        _audio.volume = Volume;

        _oneShotSource = gameObject.AddComponent<AudioSource>();
        _oneShotSource.outputAudioMixerGroup = soundGroup;
        _oneShotSource.volume = OneShotVolume;

        _steer = GetComponentInChildren<CarSteer>();
        // Steering starts trigger the steer one-shot directly, rather than through Update.
        _steer.SteeringStarted += PlaySteer;
        _input = GetComponentInChildren<CarInput>();
        _move = GetComponentInChildren<CarMove>();

        _audio.clip = MoveClip;
        _audio.loop = true;
        _audio.Play();
    }

    void Update ()
	{
        // When the car is stopped, small input (under 0.02 either way) selects the idle loop and
        // anything else selects the move loop. The clip check prevents the loop restarting every
        // frame.
        if (_move.Speed <= 0f)
        {
            if (Mathf.Abs(_input.MoveWhenStop) < 0.02f)
            {
                if (_audio.clip != IdleClip)
                {
                    _audio.clip = IdleClip;
                    _audio.loop = true;
                    _audio.Play();
                }
            }
            else
            {
                if (_audio.clip != MoveClip)
                {
                    _audio.clip = MoveClip;
                    _audio.loop = true;
                    _audio.Play();
                }
            }
        }
        else
        {
            // While moving, the move loop is started only once the current clip has ended, so a
            // one-time speed-up or slow-down clip finishes first.
            if (!_audio.isPlaying)
            {
                _audio.clip = MoveClip;
                _audio.loop = true;
                _audio.Play();
            }
        }
        // These run after the engine-clip choice, so on a start or stop frame the one-time clip
        // replaces whatever loop was chosen above.
        if (_input.IsStartCar)
        {
            PlaySpeedUp();
        }
        if (_input.IsStopCar)
        {
            PlaySlowDown();
        }
    }

    public void PlayCrash()
    {
        _oneShotSource.PlayOneShot(CrashClip);
    }

    public void PlaySteer()
    {
        _oneShotSource.PlayOneShot(SteerClip);
    }

    public void PlaySpeedUp()
    {
        _audio.clip = SpeedUpClip;
        _audio.loop = false;
        _audio.Play();
    }

    public void PlaySlowDown()
    {
        _audio.clip = SlowDownClip;
        _audio.loop = false;
        _audio.Play();
    }

    public void PlayRevive()
    {
        _oneShotSource.PlayOneShot(ReviveClip);
    }

    public void OnGameOver()
    {
        // The flag is never cleared in this class, so only the first Crashed event plays the crash
        // sound.
        if (_crashPlayed == false)
        {
            _crashPlayed = true;
            PlayCrash();
            _audio.Stop();
        }
    }
}
