/*
 * Feeds electricity particles along this object's CurvedPath. It fills the whole path at start,
 * then adds one new particle at its start every SpawnRate seconds.
 */
using UnityEngine;

[RequireComponent(typeof(CurvedPath))]
public class ElectricitySpawner : MonoBehaviour
{
    [SerializeField]
    private ElectricityParticle ElectricParticle;
    public float SpawnRate;
    private CurvedPath _path;

    void Start()
    {
        _path = GetComponent<CurvedPath>();
        PreSpawn();
        InvokeRepeating("Spawn", SpawnRate, SpawnRate);
    }

    private void PreSpawn()
    {
        // Spacing the pre-spawned particles by SpawnRate / TimeForPath matches the gap that later
        // spawns will have. For example, 0.5 / 2 = 0.25 gives particles at 0, 0.25, 0.5 and 0.75.
        var dPercent = SpawnRate / ElectricParticle.TimeForPath;
        var percent = 0f;
        while (percent < 1f)
        {
            var particle = Instantiate(ElectricParticle);
            particle.transform.parent = _path.transform;
            particle.transform.position = _path.transform.position;
            particle.Path = _path;
            particle.CurrentPercent = percent;
            percent += dPercent;
        }
    }

    private void Spawn()
    {
        var particle = Instantiate(ElectricParticle);
        particle.Path = _path;
        particle.transform.parent = _path.transform;
    }
}
