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
        var dPercent = SpawnRate / ElectricParticle.TimeForPath;
        var percent = 0f;
        while (percent < 1f)
        {
            var e = Instantiate(ElectricParticle);
            e.transform.parent = _path.transform;
            e.transform.position = _path.transform.position;
            e.Path = _path;
            e.CurrentPercent = percent;
            percent += dPercent;
        }
    }

    private void Spawn()
    {
        var e = Instantiate(ElectricParticle);
        e.Path = _path;
        e.transform.parent = _path.transform;
    }
}
