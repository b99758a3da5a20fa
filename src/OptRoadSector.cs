/*
 * A road segment placed by the level generator. It exposes its length, obstacle and difficulty
 * flags, and two elevation curves that map a position on the sector to a road height.
 */
using UnityEngine;
using Database.Common.Constants;

public class OptRoadSector : MonoBehaviour
{
    [SerializeField] private float _length = 20;
    [SerializeField] private bool _noObstacles;
    [SerializeField] private int _minDifficulty = 0;
    [SerializeField] private CurvedPath _mainCarElevationPath;
    [SerializeField] private CurvedPath _enemyCarElevationPath;
    [SerializeField] private bool _dontGenerateCoins;

    public bool DontGenerateCoins { get { return _dontGenerateCoins; } }
    public bool DisableInDebugMode;

    public bool CortageWasSpawned { get; set; }

    public float Length
    {
        get
        {
            return _length - 0.005f; // Don't not spawn similar sectors one by one, but let them make one big sector
        }
    }

    public CurvedPath MainCarRoadElevation
    {
        get { return _mainCarElevationPath; }
    }

    public CurvedPath EnemyCarRoadElevation
    {
        get { return _enemyCarElevationPath; }
    }

    public bool NoObstacles
    {
        get { return _noObstacles; }
    }

    public int MinDifficulty
    {
        get { return _minDifficulty; }
    }

    private void OnEnable()
    {
        // Cleared each time the generator reactivates this sector from the pool.
        CortageWasSpawned = false;
    }

    public float GetMainCarRoadElevationAtPosition(float z)
    {
        if (MainCarRoadElevation == null)
        {
            return 0;
        }

        if (z < transform.position.z - Length / 2 || z > transform.position.z + Length / 2)
        {
            return 0; // sector is not at this position
        }

        // Maps the sector's near edge to 0 and its far edge to 1. Example: centre 50 and Length 20
        // give 0.25 at z 45.
        var sectorPercent = (z - transform.position.z) / Length + 0.5f;
        return MainCarRoadElevation.Spline.GetPointByPercent(sectorPercent).y;
    }

    public float GetEnemyCarRoadElevationAtPosition(float x)
    {
        if (EnemyCarRoadElevation == null)
        {
            return 0;
        }

        // Uses a fixed width centred on x = 0, so x 14.1 maps to 0.75. Outside this width, or when
        // there is no curve, the height is 0.
        var roadWidth = 56.4f;
        if (x < -roadWidth / 2 || x > roadWidth / 2)
        {
            return 0;
        }

        var sectorPercent = x / roadWidth + 0.5f;
        return EnemyCarRoadElevation.Spline.GetPointByPercent(sectorPercent).y;
    }
}
