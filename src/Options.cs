/*
 * Keeps sound, shadow and music settings for the options screen. Sound and shadows are stored in
 * PlayerPrefs as 1 or 0 and applied to the mixer and quality level whenever they are set. Music is
 * passed through to MusicManager. Start applies the stored values and syncs the toggles. Restore
 * Purchases is hidden on platforms other than iPhone and the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    public AudioMixer Mixer;

    public Toggle SoundsToggle;
    public Toggle MusicToggle;
    public Toggle ShadowsToggle;
    public GameObject RestorePurchasesButton;

    void Awake()
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer && !Application.isEditor)
        {
            RestorePurchasesButton.SetActive(false);
        }
    }

    public bool SoundEnabled
    {
        // A missing key counts as enabled, since the default is 1.
        get { return PlayerPrefs.GetInt("SoundEnabled", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("SoundEnabled", value ? 1 : 0);
            SwitchSound();
        }
    }

    private void SwitchSound()
    {
        // Sound on sets both mixer groups to 0 dB; sound off sets them to -100 dB.
        float volume = SoundEnabled ? 0 : -100f;
        Mixer.SetFloat("SVolume", volume);
        Mixer.SetFloat("GUIVolume", volume);
    }

    public bool ShadowsEnabled
    {
        get { return PlayerPrefs.GetInt("ShadowsEnabled", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("ShadowsEnabled", value ? 1 : 0);
            SwitchShadows();
        }
    }

    private void SwitchShadows()
    {
        // Shadows on selects quality level 0 and shadows off selects level 1.
        QualitySettings.SetQualityLevel(ShadowsEnabled ? 0 : 1);
    }

    public bool MusicEnabled
    {
        get { return MusicManager.Instance.MusicEnabled; }
        set { MusicManager.Instance.MusicEnabled = value; }
    }

    /// <summary>
    /// Stored settings are applied before the toggles are set, so the mixer and quality level match
    /// the saved values. Each ToggleSwap is also told the value directly, keeping its visuals in
    /// line with its toggle.
    /// </summary>
    void Start()
    {
        SwitchSound();
        SwitchShadows();
        SoundsToggle.Set(SoundEnabled, false);
        SoundsToggle.GetComponent<ToggleSwap>().OnTargetToggleValueChanged(SoundEnabled);
        ShadowsToggle.Set(ShadowsEnabled, false);
        ShadowsToggle.GetComponent<ToggleSwap>().OnTargetToggleValueChanged(ShadowsEnabled);
        MusicToggle.Set(MusicEnabled, false);
        MusicToggle.GetComponent<ToggleSwap>().OnTargetToggleValueChanged(MusicEnabled);
    }

    public void RestorePurchasesClick()
    {
        Purchaser.Instance.RestorePurchases();
    }

    public void OpenTestScene()
    {
        SceneManager.LoadScene("TestScene");
    }
}
