/*
 * When the player car enters this trigger, it may spawn an oncoming car at the left point. Once
 * the game has started it may also spawn one at the right point, each decided separately.
 */
using UnityEngine;

public class OncomingCarSpawner : MonoBehaviour
{
	[SerializeField]
	private CarList Cars;
	[SerializeField]
	private Transform LeftSpawnPoint;
	[SerializeField]
	private Transform RightSpawnPoint;
	[SerializeField]
	private float SpeedMultiplier = 1;

	private void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.layer == (int)SRLayers.MainCar || other.gameObject.layer == (int)SRLayers.GhostMainCar)
		{
			// Besides the layer, the collider must also carry the Player tag.
			if (other.gameObject.tag == "Player")
			{
				Spawn();
			}
		}
	}

	private void Spawn ()
	{
		SpawnCar(LeftSpawnPoint);
		
		if (GameStateEvents.Instance.IsGameStarted)
		{
			SpawnCar(RightSpawnPoint);
		}
	}

	private void SpawnCar (Transform placement)
	{
		// The chance grows with distance: 0.2 at the start, 0.45 at 50, and capped at 0.6 from 80
		// onward.
		float probOfCar = Mathf.Clamp(0.2f + DistanceManager.Instance.CurrentDistance / 200f, 0.2f, 0.6f);

		if (Random.Range(0f, 1f) <= probOfCar)
		{
			var car = Instantiate(Cars.GetRandomCar(), placement.position, placement.rotation);

			// Parameters are sent only when the multiplier differs from 1, and then the
			// elevation-road modifier is sent too.
			if (Mathf.Abs(SpeedMultiplier - 1f) > 0.001f)
			{
				car.SendSpawnParameters(new ISpawnParameter[]{
					new SpeedMultiplierSpawnParameter(SpeedMultiplier),
					new ModifyElevationRoad(true)
				});
			}
		}
	}
}
