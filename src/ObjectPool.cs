/*
 * Pools inactive copies of Prefab under this object. Awake makes InitCount copies, Retain hands
 * out a free one or creates another, and Free takes it back. Each hand-out or return toggles the
 * object's active state and calls Init or Deinit on every PoolObjectInitializer it has.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
    public GameObject Prefab;
    public int InitCount = 10;
    public bool FixedSize;

    /// <summary>
    /// Maps each pooled instance to true while it is retained and false while it is free.
    /// </summary>
    private Dictionary<GameObject, bool> _pool = new Dictionary<GameObject,bool>();

    void Awake()
    {
        for (int i = 0; i < InitCount; i++)
        {
            var obj = Create();
            _pool.Add(obj, false);
        }
    }

    GameObject Create()
    {
        var obj = GameObject.Instantiate(Prefab);
        obj.transform.parent = transform;

        // Fresh copies get Deinit, so they start in the same state as freed ones.
        var inits = obj.GetComponents<PoolObjectInitializer>();
        foreach (var init in inits)
            init.Deinit();

        obj.SetActive(false);

        return obj;
    }

    private static void initObject(Vector3 pos, Quaternion rot, GameObject obj)
    {
        Transform transf = obj.transform;
        transf.position = pos;
        transf.rotation = rot;

        var inits = obj.GetComponents<PoolObjectInitializer>();
        foreach (var init in inits)
            init.Init();

        // The object is activated only after its pose and Init are applied, so OnEnable sees the
        // final state.
        obj.SetActive(true);
    }

    public GameObject Retain(Vector3 pos, Quaternion rot)
    {
        GameObject exist = null;

        // The loop only reads; the flag is set after the loop, because changing a Dictionary while
        // enumerating it throws.
        foreach (var entry in _pool)
            if (entry.Value == false)
            {
                exist = entry.Key;
                break;
            }

        if (exist != null)
        {
            _pool[exist] = true;
            initObject(pos, rot, exist);
            return exist;
        }
        else if (FixedSize)
            return null;
      
        var obj = Create();
        _pool.Add(obj, true);
        initObject(pos, rot, obj);

        return obj;
    }

    public void Free(GameObject obj)
    {
        // The indexer adds the object as a free entry if this pool did not create it.
        _pool[obj] = false;

        var inits = obj.GetComponents<PoolObjectInitializer>();
        foreach (var init in inits)
            init.Deinit();

        obj.SetActive(false);
    }
}
