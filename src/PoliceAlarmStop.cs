/*
 * Sets ShouldStop each frame while the PECarsStopBeforeCrossroad powerup is active. A car stops
 * only when it is within 45 units of the player along z. Its x must also lie between the min and
 * max distances from centre, with its heading pointing toward the opposite x side. A car already
 * in that zone and heading that way at powerup start ignores the powerup until it ends. The same
 * holds when the player first comes within range.
 */
using UnityEngine;

public class PoliceAlarmStop : MonoBehaviour, IStopTrigger, ISpawnParametersReciever
{
	private const float DistanceFromMainCarToActivate = 45f;

	[SerializeField]
	private float _distanceFromCenter;
	[SerializeField]
	private float _minDistanceFromCenter;

	private PECarsStopBeforeCrossroad _powerup;

	private float _wasDistanceToMainCar;

	private bool _stopping;
	private bool _ignorePowerup;

	public bool ShouldStop { get; private set; }

	private void Start ()
	{
		_powerup = PowerupManager.Instance.GetPowerupEffect<PECarsStopBeforeCrossroad>();
		_powerup.Started += OnPowerupStarted;
		_powerup.Ended += OnPowerupEnded;

		// Seeds the previous distance so the first Update sees no false range crossing.
		_wasDistanceToMainCar = DistanceToMainCar();
	}

	private void OnDestroy ()
	{
		if (_powerup != null)
		{
			_powerup.Started -= OnPowerupStarted;
			_powerup.Ended -= OnPowerupEnded;
		}
	}

	private void OnPowerupStarted ()
	{
		// The ignore flag does not check the min distance, so any car closer than
		// _distanceFromCenter and heading across is exempted.
		_ignorePowerup = Mathf.Abs(transform.position.x) < _distanceFromCenter
					&& Mathf.Sign(transform.position.x) != Mathf.Sign(Orientation());
	}

	private void OnPowerupEnded ()
	{
		ShouldStop = false;
		_ignorePowerup = false;
	}

	private void Update ()
	{
		// Re-runs the start check on the frame the player crosses into range, comparing last
		// frame's distance with this one.
		if (_powerup.IsActive && _wasDistanceToMainCar > DistanceFromMainCarToActivate && DistanceToMainCar() <= DistanceFromMainCarToActivate)
		{
			OnPowerupStarted();
		}

		_wasDistanceToMainCar = DistanceToMainCar();

		// An ignoring car keeps its previous ShouldStop value, which OnPowerupEnded clears.
		if (_ignorePowerup)
		{
			return;
		}

		if (_powerup.IsActive
			&& DistanceToMainCar() < DistanceFromMainCarToActivate
			&& Mathf.Sign(transform.position.x) != Mathf.Sign(Orientation())
			&& Mathf.Abs(transform.position.x) < _distanceFromCenter
			&& Mathf.Abs(transform.position.x) > _minDistanceFromCenter)
		{
			ShouldStop = true;
		}
		else
		{
			ShouldStop = false;
		}
	}

	// Well, if 0 == front, then Vector3.forward is oriented to 360
	private float Orientation ()
	{
		// Maps the yaw from 0..360 into -180..180, so 270 becomes -90 and the sign gives the turn
		// direction.
		float orientation = transform.eulerAngles.y;
		if (orientation >= 180)
		{
			orientation -= 360;
		}
		return orientation;
	}

	private float DistanceToMainCar ()
	{
		return Mathf.Abs(MainCar.Instance.CurrentLogicPosition.z - transform.position.z);
	}

	public void OnSpawn (SpawnParameters parameters)
	{
		if (parameters.GetParameter<DontReactOnChangeLanePrioritySpawnParameter>() != null)
		{
			// Destroys only this component, so a car spawned with the marker never stops for the
			// powerup.
			Destroy(this);
		}
	}
}
