/*
 * Countdown icon for one active powerup. Init must supply the powerup before Start, which copies
 * its sprite and hat setting. Each frame drains the fill, and the object destroys itself once
 * PowerupManager reports the powerup inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerupTimerIcon : MonoBehaviour {
    [SerializeField]
    private Image _icon;

    [SerializeField]
    private Image _transparentIcon;

    [SerializeField]
    private Image _santaHat;

    private Powerup _powerup;

    private AudioSource _audio;    
    private bool _finishedSoundPlayed;

    public void Init(Powerup powerup) {
        _powerup = powerup;
    }

    void Start() {
        _audio = GetComponent<AudioSource>();
        _icon.sprite = _powerup.TimerIcon;
        _transparentIcon.sprite = _powerup.TimerIcon;
        _santaHat.gameObject.SetActive(_powerup.WithSantaHat);
    }

    void Update() {
        // A 10 s powerup activated 7 s ago leaves 3 s and a fill of 0.3; the ending sound plays
        // once when the time left drops below the clip's length.
        var timeLeft = _powerup.TimeLength - (Time.time - PowerupManager.Instance.PowerupActivationTime(_powerup));
        if (_powerup.TimeLength > 0 && timeLeft < _audio.clip.length && !_finishedSoundPlayed) {
            _finishedSoundPlayed = true;
            _audio.Play();
        }
        _icon.fillAmount = timeLeft / _powerup.TimeLength;
        if (!PowerupManager.Instance.IsPowerupActive(_powerup)) {
            Destroy(gameObject);
        }
    }
}
