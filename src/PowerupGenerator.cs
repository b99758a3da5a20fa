/*
 * Spawns powerup pickups ahead of the player during play. On game start it sets the first spawn
 * distance. Each Update compares the distance travelled plus a look-ahead against it. When that
 * distance is passed, it picks a random prefab and lane. It spawns the pickup and schedules the
 * next one a random gap later, or retries a little farther on if the spot overlaps another powerup
 * or that powerup is already active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PowerupGenerator : MonoBehaviour
{
    [SerializeField] List<PowerupItem> _powerupPrefabs;
    [SerializeField] List<PowerupItem> _debugPrefabs;
    float _nextPowerupDistance;
    float _currentDistance;
    [SerializeField] float _outrunningDistance = 60;
    [SerializeField] float _retryDistance = 10;

    // Use this for initialization
    void Start()
    {
        // In editor play mode, a non-empty debug list replaces the normal prefab list.
        if (Application.isPlaying && Application.isEditor && _debugPrefabs.Count > 0)
        {
            _powerupPrefabs = _debugPrefabs;
        }
        GameStateEvents.Instance.GameStarted += OnGameStarted;
    }

    void OnDestroy()
    {
        GameStateEvents.Instance.GameStarted -= OnGameStarted;
    }

    void OnGameStarted()
    {
        // Example: with TotalDistance 0 and a look-ahead of 60, the base is 30 plus a random gap.
        // With a gap of 50, the first spawn comes once 20 has been travelled.
        _nextPowerupDistance = DistanceManager.Instance.TotalDistance + _outrunningDistance - 30;
        DecideNextPowerupDistance();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameStateEvents.Instance.IsGameStarted)
        {
            _currentDistance = DistanceManager.Instance.TotalDistance + _outrunningDistance;
            if (_currentDistance > _nextPowerupDistance)
            {
                Spawn();
            }
        }
    }

    void Spawn()
    {
        PowerupItem prefab = _powerupPrefabs[UnityEngine.Random.Range(0, _powerupPrefabs.Count)];
        // Random.Range(0, 2) gives 0 or 1, so the lane is x = -1.42 or x = +1.42.
        float selectedX = ((UnityEngine.Random.Range(0, 2) * 2) - 1) * 1.42f;
        Vector3 spawnPostion = new Vector3(selectedX, 0, _currentDistance);
        if (PositionBanned(prefab, spawnPostion) || PowerupManager.Instance.IsPowerupActive(prefab.Powerup))
        {
            // The prefab and lane are chosen again on the retry.
            _nextPowerupDistance += _retryDistance;
        }
        else
        {
            Instantiate(prefab, spawnPostion, Quaternion.identity);
            DecideNextPowerupDistance();
        }
    }

    private bool PositionBanned(PowerupItem powerupPrefab, Vector3 spawnPostion)
    {
        BoxCollider selfCollider = powerupPrefab.GetComponent<BoxCollider>();
        // The sphere's radius is half the prefab box's z depth. It checks only the Powerup layer
        // and includes triggers.
        var hitColliders = Physics.OverlapSphere(selfCollider.center + spawnPostion, selfCollider.size.z / 2, 1 << (int)SRLayers.Powerup, QueryTriggerInteraction.Collide);
        return hitColliders.Length > 0;
    }

    [SerializeField] MinMaxFloat _distanceBetweenPowerups;

    void DecideNextPowerupDistance()
    {
        _nextPowerupDistance += _distanceBetweenPowerups.Random();
    }
}
