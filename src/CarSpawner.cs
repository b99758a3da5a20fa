/*
 * Spawns random cars from a CarList on a repeating timer. OnEnable builds one SpawnParameters set,
 * which every car from this spawner receives: a colour scheme picked once, a speed multiplier and
 * a lane-priority marker. It then starts the first wait. Each Spawn coroutine waits, checks the
 * lane ahead, spawns a car and starts the next Spawn. The waits move from the easy ranges to the
 * hard ranges as the travelled distance approaches HardDistance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;

public class CarSpawner : MonoBehaviour
{
	[SerializeField]
	private CarList
		Cars;

	[SerializeField]
	private ColorSchemeList PossibleColors;

	[SerializeField]
	private bool DontReactOnChangeLanePriority;

	[SerializeField]
	private MinMaxFloat IntervalEasy;
	[FormerlySerializedAs("Interval")]
	[SerializeField]
	private MinMaxFloat IntervalHard;

	[SerializeField]
	private MinMaxFloat FirstSpawnTimeEasy;
	[FormerlySerializedAs("FirstSpawnTime")]
	[SerializeField]
	private MinMaxFloat FirstSpawnTimeHard;

	[SerializeField]
	private float HardDistance;

	[SerializeField]
	private float SpeedMultiplier = 1f;

	private SpawnParameters _spawnParameters = new SpawnParameters();

	private void OnEnable ()
	{
		if (PossibleColors != null)
		{
			_spawnParameters.Add(new SpawnColorParameter(PossibleColors.GetRandomScheme()));
		}

		// The multiplier parameter is added only when it differs from 1 by more than 0.001.
		if (Mathf.Abs(SpeedMultiplier - 1f) > 0.001f)
		{
			_spawnParameters.Add(new SpeedMultiplierSpawnParameter(SpeedMultiplier));
		}

		if (DontReactOnChangeLanePriority)
		{
			_spawnParameters.Add(new DontReactOnChangeLanePrioritySpawnParameter());
		}

		StartCoroutine(Spawn(RandomSpawnInterval(FirstSpawnTimeEasy, FirstSpawnTimeHard)));
	}

	private IEnumerator Spawn (float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		// Resuming after the physics step lets the raycast see current collider positions.
		yield return new WaitForFixedUpdate();

		// Casts 8 units forward from 1.1 above the spawner against cars and cortages. On a hit
		// this spawn is skipped, but the next one is still scheduled.
		bool collidersNearSpawner = Physics.Raycast(
			new Ray(transform.position + Vector3.up * 1.1f, transform.forward),
			8f,
			1 << (int)SRLayers.Car | 1 << (int)SRLayers.Cortage,
			QueryTriggerInteraction.Ignore
		);

		if (!collidersNearSpawner)
		{
			bool cantSpawn;
			GameObject randomPrefab;
			// Only one Cortage prefab may spawn per OptRoadSector. The first pick sets the sector
			// flag, and any later Cortage pick is redrawn.
			do
			{
				cantSpawn = false;
				randomPrefab = Cars.GetRandomCar();

				if (randomPrefab.GetComponent<Cortage>() != null)
				{
					OptRoadSector sector = GetComponentInParent<OptRoadSector>();
					if (sector != null)
					{
						cantSpawn = sector.CortageWasSpawned;
						sector.CortageWasSpawned = true;
					}
				}
			} while (cantSpawn);

			GameObject car = Instantiate(randomPrefab, transform.position, transform.rotation);
			car.SendSpawnParameters(_spawnParameters);
		}

		// Each run chains the next run by starting a new coroutine.
		StartCoroutine(Spawn(RandomSpawnInterval(IntervalEasy, IntervalHard)));
	}

	private float RandomSpawnInterval (MinMaxFloat easy, MinMaxFloat hard)
	{
		// Mathf.Lerp clamps this fraction to 0..1. With a distance of 250 and a HardDistance of
		// 500, the bounds sit halfway between easy and hard, and beyond 500 they equal hard.
		var lerp = DistanceManager.Instance.CurrentDistance/HardDistance;

		var interval = new MinMaxFloat() {
			Min = Mathf.Lerp(easy.Min, hard.Min, lerp),
			Max = Mathf.Lerp(easy.Max, hard.Max, lerp),
		};

		return interval.Random();
	}
}
