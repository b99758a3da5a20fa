using UnityEngine;
using UnityEngine.Audio;

public class AudioToggle : MonoBehaviour {

    [SerializeField]
    private AudioMixer Mixer;

	// Update is called once per frame
	void Update () {
        Mixer.SetFloat("SPitch", Time.timeScale);
    }
}
