/*
 * Swaps this object's mesh for a broken one, only for car-accident crashes; every other crash
 * reason keeps the intact model.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ChangeModelOnCrash : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] private Mesh _brokenMesh;

    private MeshFilter _meshFilter;

    private void Awake()
    {
        _meshFilter = GetComponent<MeshFilter>();
    }

    public void Crash(CrashReason reason)
    {
        if (reason == CrashReason.CarAccident)
            _meshFilter.sharedMesh = _brokenMesh;
    }
}
