/*
 * A tuning panel that lets UI sliders change the player car's driving parameters live and saves
 * them per car name in PlayerPrefs. Start caches the components from Player.Instance, then loads
 * each slider from its saved key, or from the component's current value when no key exists, and
 * refreshes the labels. Each slider callback writes its value straight into the matching component
 * and redraws every label. OnSave writes the current component values back under the same keys, so
 * Start must have found a player before any callback or save runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSliders : MonoBehaviour 
{
    public Text MaxSpeedText;
    public Slider MaxSpeed;
    public Text StartSpeedText;
    public Slider StartSpeed;
    public Text EnginePowerText;
    public Slider EnginePower;
    public Text BrakePowerText;
    public Slider BrakePower;
    public Text StopForceText;
    public Slider StopForceSlider;
    public Text TiltAnimationText;
    public Slider TiltAnimationSlider;

    /// <summary>
    /// These references and the name are only set when Player.Instance exists in Start; the
    /// handlers below rely on them being set.
    /// </summary>
    private VelocityLimit _velocityLimit;
    private WheelTorque _wheelTorque;
    private Blackboard _blackboard;
    private BrakeWheelTorque _brakeTorque;
    private StopForce _stopForce;
    private SteerTween _steerTween;
    /// <summary>
    /// Prefix for every saved key. For example, a player object named Car gives the key
    /// Car_MaxSpeed.
    /// </summary>
    private string _name;

	// Use this for initialization
	private void Start () 
	{
        var player = Player.Instance;
	    if (player == null) return;
        _name = player.name;

        _velocityLimit = player.GetComponent<VelocityLimit>();
        _wheelTorque = player.GetComponent<WheelTorque>();
        _blackboard = player.GetComponent<Blackboard>();
        _brakeTorque = player.GetComponent<BrakeWheelTorque>();
	    _stopForce = player.GetComponent<StopForce>();
	    _steerTween = player.GetComponent<SteerTween>();
        // Only VelocityLimit is checked. When it is missing, the sliders keep their scene values
        // and the labels are not refreshed.
        if (_velocityLimit == null) return;


        MaxSpeed.value = PlayerPrefs.GetFloat(_name + "_MaxSpeed", _velocityLimit.VelocityClamp);
        StartSpeed.value = PlayerPrefs.GetFloat(_name + "_StartSpeed", _wheelTorque.StartPower);
        // Engine power is stored in the Blackboard under "Speed" rather than in a component field,
        // so it is read and written with GetValue and SetValue.
        EnginePower.value = PlayerPrefs.GetFloat(_name + "_EnginePower", _blackboard.GetValue<float>("Speed"));
        BrakePower.value = PlayerPrefs.GetFloat(_name + "_BrakePower", _brakeTorque.BrakePower);
	    StopForceSlider.value = PlayerPrefs.GetFloat(_name + "_StopForce", _stopForce.Force);
        TiltAnimationSlider.value = PlayerPrefs.GetFloat(_name + "_TiltAnimation", _steerTween.Tilt);

	    UpdateText();
	}

    /// <summary>
    /// Applies the value to the live component at once. The change lasts only until the scene
    /// reloads unless OnSave runs.
    /// </summary>
    public void OnMaxSpeedChange(float value)
    {
        _velocityLimit.VelocityClamp = value;
        UpdateText();
    }

    public void OnStartSpeedChange(float value)
    {
        _wheelTorque.StartPower = value;
        UpdateText();
    }

    public void OnEnginePowerChange(float value)
    {
        _blackboard.SetValue("Speed", value);
        UpdateText();
    }

    public void OnBrakePowerChange(float value)
    {
        _brakeTorque.BrakePower = value;
        UpdateText();
    }

    public void OnStopForceChange(float value)
    {
        _stopForce.Force = value;
        UpdateText();
    }

    public void OnTiltAnimationChange(float value)
    {
        _steerTween.Tilt = value;
        UpdateText();
    }

    /// <summary>
    /// Persists the components' current values, not the slider values, under the same keys Start
    /// reads. PlayerPrefs.Save then flushes them to storage.
    /// </summary>
    public void OnSave()
    {
        PlayerPrefs.SetFloat(_name + "_MaxSpeed", _velocityLimit.VelocityClamp);
        PlayerPrefs.SetFloat(_name + "_StartSpeed", _wheelTorque.StartPower);
        PlayerPrefs.SetFloat(_name + "_EnginePower", _blackboard.GetValue<float>("Speed"));
        PlayerPrefs.SetFloat(_name + "_BrakePower", _brakeTorque.BrakePower);
        PlayerPrefs.SetFloat(_name + "_StopForce", _stopForce.Force);
        PlayerPrefs.SetFloat(_name + "_TiltAnimation", _steerTween.Tilt);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Labels show the slider values, which may differ from a component that was changed elsewhere.
    /// </summary>
    private void UpdateText()
    {
        MaxSpeedText.text = string.Format("Max Speed: {0}", MaxSpeed.value);
        StartSpeedText.text = string.Format("Start Speed: {0}", StartSpeed.value);
        EnginePowerText.text = string.Format("Engine Power: {0}", EnginePower.value);
        BrakePowerText.text = string.Format("Brake Power: {0}", BrakePower.value);
        StopForceText.text = string.Format("Stop Force: {0}", StopForceSlider.value);
        TiltAnimationText.text = string.Format("Tilt Animation: {0}", TiltAnimationSlider.value);
    }
}
