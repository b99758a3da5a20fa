/*
 * Streams road sectors along z from a pool of inactive child sectors. Update places random
 * eligible sectors at the end of the laid road until it reaches AddDistance ahead of the car. It
 * returns the oldest sector to the pool once its centre drops below the car's z plus
 * RemoveDistance. Before the game starts only obstacle-free sectors are chosen. During play,
 * obstacle-free and obstacle sectors alternate, and a sector becomes eligible once LoadedSectors
 * reaches its MinDifficulty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Database.Common.Constants;
using UnityEngine;

public class OptLevelGenerator : MonoBehaviour
{
    public event System.Action SectorGenerated = () => { };

    public static OptLevelGenerator Instance { get; private set; }
    public int LoadedSectors { get; private set; }

    public float RemoveDistance;
    public float AddDistance;
    public bool DebugMode;

    /// <summary>
    /// Holds sectors in placement order, so the oldest is at the front for removal. _spawnedSectors
    /// holds the same sectors for lookup by position.
    /// </summary>
    private Queue<OptRoadSector> _visibleSectors = new Queue<OptRoadSector>();
    private readonly HashSet<OptRoadSector> _notSpawnedSectors = new HashSet<OptRoadSector>();
    private readonly List<OptRoadSector> _spawnedSectors = new List<OptRoadSector>();
    private float _lastPosition;

    private bool _prevSectorWasWithObstacles;

    [SerializeField]
    private GenerateCoins CoinsGenerator;

    private void Awake()
    {
        Instance = this;
    }

    void OnStartGame()
    {

    }

    void Start()
    {
        // The road starts at the same offset used for removal, so the first sectors fill forward
        // from the removal line.
        _lastPosition = MainCar.Instance.CurrentPosition.z + RemoveDistance;

        var sectors = GetComponentsInChildren<OptRoadSector>(true);
        // Sectors flagged DisableInDebugMode are kept out of the pool only in debug mode within a
        // debug build or the editor.
        if (DebugMode && (Debug.isDebugBuild || Application.isEditor))
        {
            foreach (var sector in sectors)
            {
                if (!sector.DisableInDebugMode)
                {
                    _notSpawnedSectors.Add(sector);
                }
            }
        }
        else
        {
            foreach (var sector in sectors)
            {
                _notSpawnedSectors.Add(sector);
            }
        }
    }

    /// <summary>
    /// Scans the active sectors for one whose span, centre ± Length/2, contains z inclusively, and
    /// returns null if none does. Neighbouring sectors share an edge; at an exact edge, the one
    /// that comes first in the list is returned.
    /// </summary>
    public OptRoadSector SectorAtPosition(float zPosition)
    {
        for (int i = 0; i < _spawnedSectors.Count; i++)
        {
            var sector = _spawnedSectors[i];
            var sectorPosition = sector.transform.position.z;
            var sectorLength = sector.Length;
            if ((zPosition >= sectorPosition - sectorLength / 2) && (zPosition <= sectorPosition + sectorLength / 2))
            {
                return sector;
            }
        }
        return null;
    }

    void Update()
    {
        // This can place several sectors in one frame, for example while filling the road at
        // startup.
        while (_lastPosition < MainCar.Instance.CurrentPosition.z + AddDistance)
        {
            var sector = SelectRandomSector();
            _notSpawnedSectors.Remove(sector);
            _visibleSectors.Enqueue(sector);
            _spawnedSectors.Add(sector);
            sector.gameObject.SetActive(true);

            // Example: with _lastPosition 100 and Length 19.995, the centre is 109.9975 and the
            // road end moves to 119.995, so the sectors touch.
            sector.transform.position = Vector3.forward * (_lastPosition + sector.Length / 2);
            _lastPosition += sector.Length;

            if (GameStateEvents.Instance.IsGameStarted)
            {
                LoadedSectors++;
            }

            if (!sector.DontGenerateCoins)
            {
                GenerateCoins(sector.Length, sector.gameObject);
            }

            SectorGenerated();
        }

        // At most one sector is recycled per frame.
        if (_visibleSectors.Peek().transform.position.z < MainCar.Instance.CurrentPosition.z + RemoveDistance)
        {
            var sector = _visibleSectors.Dequeue();
            sector.gameObject.SetActive(false);

            _notSpawnedSectors.Add(sector);
            _spawnedSectors.Remove(sector);
        }
    }

    private OptRoadSector SelectRandomSector()
    {
        // At least one eligible pooled sector is needed here; an empty array cannot be indexed
        // below.
        var available = _notSpawnedSectors.Where(SectorCanBeSpawned).ToArray();

        if (GameStateEvents.Instance.IsGameStarted)
        {
            // The flag flips after filtering, so the next pick during play needs the opposite
            // kind. It starts false, so the first pick during play has obstacles.
            _prevSectorWasWithObstacles = !_prevSectorWasWithObstacles;
        }

        return available[UnityEngine.Random.Range(0, available.Length)];
    }

    private bool SectorCanBeSpawned(OptRoadSector sector)
    {
        if (!GameStateEvents.Instance.IsGameStarted)
        {
            return sector.NoObstacles;
        }
        // Example: if the previous pick had obstacles, the flag is true and only NoObstacles
        // sectors match.
        var noObstaclesMatch = sector.NoObstacles == _prevSectorWasWithObstacles;
        var canBeSpawnedAccordingGameplay = sector.MinDifficulty <= LoadedSectors;
        return noObstaclesMatch && canBeSpawnedAccordingGameplay;
    }

    private void GenerateCoins(float levelSize, GameObject levelObject)
    {
        // These blackboard keys pass the sector length, play state and sector object to the coin
        // generator before Process runs.
        CoinsGenerator.blackboard.SetValue("Size", levelSize);
        CoinsGenerator.blackboard.SetValue("IsPlay", GameStateEvents.Instance.IsGameStarted);
        CoinsGenerator.blackboard.SetValue("LevelObject", levelObject);
        CoinsGenerator.Process();
    }
}
