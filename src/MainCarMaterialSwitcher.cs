/*
 * Decides each frame whether the player car renders normal, ghost or blinking, for MainCarMaterial
 * to read. Ghost follows the Started and Ended events of the PEVisualGhost effect. Blink needs
 * both the PowerupManager's blink request and a local on phase that flips every BlinkTime seconds.
 * Blink outranks ghost.
 */
using UnityEngine;

public class MainCarMaterialSwitcher : MonoBehaviour
{
	[SerializeField]
	private float BlinkTime = 0.5f;

	private bool _blinkLighted;
	private float _elapsedTime;
	private bool _ghostEnabled;

	private bool BlinkEnabled
	{
		get
		{
			return PowerupManager.Instance.ShouldBlink && _blinkLighted;
		}
	}

	public Color BlinkColor
	{
		get
		{
			return PowerupManager.Instance.BlinkColor;
		}
	}

	public MainCarMaterialState State { get; private set; }

	private void Awake ()
	{
		PEVisualGhost powerupEffect = PowerupManager.Instance.GetPowerupEffect<PEVisualGhost>();

		powerupEffect.Started += GhostStarted;
		powerupEffect.Ended += GhostEnded;

		// Reads the current state, since the effect may already be running when this car is
		// created.
		_ghostEnabled = powerupEffect.IsActive;

		State = MainCarMaterialState.Normal;
	}

	private void OnDestroy ()
	{
		PEVisualGhost powerupEffect = PowerupManager.Instance.GetPowerupEffect<PEVisualGhost>();

		powerupEffect.Started -= GhostStarted;
		powerupEffect.Ended -= GhostEnded;
	}

	private void GhostStarted ()
	{
		_ghostEnabled = true;
	}

	private void GhostEnded ()
	{
		_ghostEnabled = false;
	}

	private void Update ()
	{
		_elapsedTime += Time.deltaTime;

		if (_elapsedTime > BlinkTime)
		{
			// Subtracting keeps the leftover time: with a BlinkTime of 0.5 and 0.52 elapsed, the
			// phase flips and 0.02 carries over.
			_elapsedTime -= BlinkTime;
			_blinkLighted = !_blinkLighted;
		}

		if (BlinkEnabled)
		{
			State = MainCarMaterialState.Blink;
		}
		else if (_ghostEnabled)
		{
			State = MainCarMaterialState.Ghost;
		}
		else
		{
			State = MainCarMaterialState.Normal;
		}
	}
}
