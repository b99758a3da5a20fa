/*
 * Streams track sectors ahead of the player along world Z from a fixed pool. A sector is taken out
 * of Sectors, activated and placed end to end with the last one. The oldest visible sector is
 * deactivated and returned once it falls behind. Before GameStarted fires, only obstacle-free
 * sectors are picked. After that, picks alternate between obstacle and obstacle-free sectors,
 * filtered by difficulty. Each placed sector triggers coin generation through the generator's
 * blackboard.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PoolLevelGenerator : MonoBehaviour
{
    public static PoolLevelGenerator Instance { get; private set; }
    
    [SerializeField] private GenerateCoins CoinsGenerator;
    [SerializeField] private List<Sector> Sectors;
    
    public float RemoveDistance;
    public float AddDistance;
    
    public int LoadedLevels { get; private set; }
    
    private Queue<Sector> _visibleSectors = new Queue<Sector>();
	/// <summary>
	/// World Z where the next sector will begin.
	/// </summary>
	private float _lastPosition;
	private bool _gameStarted;
	/// <summary>
	/// Flipped before every pick after the start, so the first pick after the start takes a sector
	/// with NoObstacles false.
	/// </summary>
	private bool _noObstacles = true;

	[System.Serializable]
	private class Sector
	{
	    public GameObject GameObject;
	    public int DifficultyMin;
	    public float Length = 40;
	    public bool NoObstacles;
	}
	
	private void OnEnable()
	{
	    GameStateEvents.Instance.GameStarted += OnStartPlay;
	}
	
	private void OnDisable()
	{
	    GameStateEvents.Instance.GameStarted -= OnStartPlay;
	}
	
	private void Awake()
	{
	    Instance = this;
	}

	private void Start ()
	{
	    // The first sector begins RemoveDistance along Z from the player's starting position.
	    _lastPosition = Player.Instance.transform.position.z + RemoveDistance;
	}
	
	private void Update ()
	{
		// Several sectors may be placed in one frame until the front edge reaches AddDistance
		// ahead of the player.
		while (_lastPosition < Player.Instance.transform.position.z + AddDistance)
		{
		    var sector = SelectRandomSector();

		    // Taking the sector out of the pool keeps it from being chosen again while it is
		    // visible.
		    Sectors.Remove(sector);
		    _visibleSectors.Enqueue(sector);
		    
		    sector.GameObject.SetActive(true);
		    // Sectors are positioned by their centre: with _lastPosition 100 and Length 40, the
		    // centre is at z 120 and the next sector starts at 140.
		    sector.GameObject.transform.position = Vector3.forward * (_lastPosition + sector.Length / 2);
		    
		    _lastPosition += sector.Length;

            GenerateCoins(sector.Length, sector.GameObject);
		}

		// Compares the oldest sector's centre and recycles at most one sector per frame.
		if (_visibleSectors.Peek().GameObject.transform.position.z < Player.Instance.transform.position.z + RemoveDistance)
		{
		    var sector = _visibleSectors.Dequeue();
            sector.GameObject.SetActive(false);
		    Sectors.Add(sector);
		}
	}
	
	private void GenerateCoins(float levelSize, GameObject levelObject)
	{
	    // Process reads these blackboard values; IsPlay carries whether the game has started.
	    CoinsGenerator.blackboard.SetValue("Size", levelSize);
	    CoinsGenerator.blackboard.SetValue("IsPlay", _gameStarted);
		CoinsGenerator.blackboard.SetValue("LevelObject", levelObject);
	    CoinsGenerator.Process();
	}
	
	private Sector SelectRandomSector()
	{
	    Sector[] sectors;
	    
	    if (!_gameStarted)
	    {
	        sectors = Sectors.Where(sector => sector.NoObstacles).ToArray();
	    }
        else
	    {
	        _noObstacles = !_noObstacles;
	        // LoadedLevels counts the picks made since the start, so a sector with DifficultyMin 5
	        // first qualifies on the sixth pick after the start.
	        sectors = Sectors.Where(sector => sector.NoObstacles == _noObstacles && 
	                                          sector.DifficultyMin <= LoadedLevels).ToArray();
            LoadedLevels++;
	    }
	    
        // Random.Range with int arguments excludes the upper bound, so every index of the filtered
        // array is possible.
        var nextSector = sectors[Random.Range(0, sectors.Length)];
	    
	    return nextSector;
	}
	
	public void OnStartPlay()
	{
	    _gameStarted = true;
	}
}
