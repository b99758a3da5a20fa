/*
 * Repeatedly spawns either a Santa or a plane at a random interval between Min and Max seconds,
 * with each Spawn scheduling the next through Invoke.
 */
using UnityEngine;


public class PlaneSpawner : MonoBehaviour
{
    //-------------------------------------------------------------
    public Transform[] SpawnPositions;
    public GameObject PlanePrefab;
    public GameObject SantaPrefab;

    public float SantaChance;

    public float Min;
    public float Max;
    //------------------------------------------------------------
    void Start()
    {
        Invoke("Spawn", Random.Range(Min, Max));
    }
    //------------------------------------------------------------
    void Spawn()
    {
        // SantaChance 0.1 makes about one spawn in ten a Santa, and 0 or less never spawns one.
        bool spawnSanta = 
            Random.Range(0.0f, 1.0f) < SantaChance;
        if (spawnSanta)
        {
            SpawnSanta();
        }
        else
        {
            SpawnPlane();
        }
        Invoke("Spawn", Random.Range(Min, Max));
    }
    //-------------------------------------------------------------
    private void SpawnSanta()
    {
        // Santa always appears at the first spawn position, so SpawnPositions needs at least one
        // entry.
        Instantiate(SantaPrefab,
                SpawnPositions[0].position,
                SpawnPositions[0].rotation);
    }
    //-------------------------------------------------------------
    private void SpawnPlane()
    {
        // The int overload excludes the upper bound, so indices run from 0 to Length-1.
        int target = Random.Range(0, SpawnPositions.Length);
        Transform spawnPos = SpawnPositions[target];
        Instantiate(PlanePrefab,
                spawnPos.position,
                spawnPos.rotation);
    }
    //------------------------------------------------------------
}
