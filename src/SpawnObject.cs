/*
 * Spawns cars from named object pools at this transform. Each car's velocity limits and wheel
 * torque are scaled by a speed multiplier, and its meshes are tinted with a colour chosen once per
 * spawner. Process reads the pool name from "Prefab", and OnSpawn sets that name and spawns in one
 * call. With Prewarm, Start spawns one car after a random delay, at a random distance along this
 * spawner's forward axis.
 */
using UnityEngine;
using System.Collections;

public class SpawnObject : Action, ISpawn
{
    public bool Prewarm;
    public string PrewarmPrefab;
    public float PrewarmLength;
    public float PrewarmDelayMin;
    public float PrewarmDelayMax;

    /// <summary>
    /// Must be non-empty, because Awake indexes into it.
    /// </summary>
    public MeshContainer.CarColor[] Colors;
    private MeshContainer.CarColor _color;

    public float SpeedModify = 1;



    protected override void Awake()
    {
        base.Awake();

        // One colour per spawner, reused for every car it spawns.
        _color = Colors[Random.Range(0, Colors.Length)];
        // SpeedModify is published as "Speed", which SpeedUp reads back.
        blackboard.SetValue<float>("Speed", SpeedModify);
    }

    IEnumerator Start()
    {
        // PrewarmPrefab names a scene object that carries the pool.
        if (Prewarm && PrewarmPrefab != null)
        {
            ObjectPool pool = GameObject.Find(PrewarmPrefab).GetComponent<ObjectPool>();

            // With PrewarmLength 20, the car lands anywhere from 0 to 20 units along the spawner's
            // forward axis.
            Vector3 offset = transform.forward;
            float length = Random.Range(0, PrewarmLength);
            offset *= length;
            Vector3 pos = transform.position + offset;

            // The pool and position are fixed before the wait; the car is retained only after it.
            yield return new WaitForSeconds(Random.Range(PrewarmDelayMin, PrewarmDelayMax));

            // A null result skips both the speed changes and the tinting.
            GameObject car = pool.Retain(pos, transform.rotation);
            if (car != null)
            {
                SpeedUp(car);

                MeshContainer[] containers = car.GetComponentsInChildren<MeshContainer>();
                if (containers != null && containers.Length > 0)
                {
                    foreach (MeshContainer container in containers)
                    {
                        container.SetColor(_color);
                    }
                }
            }
        }
    }


    public void OnSpawn(string prefab)
    {
        blackboard.SetValue("Prefab", prefab);
        // The result of Process is discarded here.
        Process();
    }


    public override ActionResult Process()
    {
        string prefab = blackboard.GetValue<string>("Prefab");
        if (prefab != null)
        {
            // The pool is found by GameObject name, which must match the string exactly; a miss
            // logs the name and fails.
            GameObject poolObject = GameObject.Find(prefab);
            if (poolObject == null)
            { 
                Debug.Log(prefab);
                return ActionResult.Fail;
            }

            ObjectPool pool = poolObject.GetComponent<ObjectPool>();

            MeshContainer.CarColor color = _color;
            // This one pool always uses the light-blue colour instead of the spawner's colour.
            if( prefab == "Enemy10xPool" )
            {
                color = MeshContainer.CarColor.BLUE_LIGHT;
            }

            GameObject car = pool.Retain(transform.position, transform.rotation);
            if (null == car)
            {
                return ActionResult.Fail;
            }

            SpeedUp(car);

            MeshContainer[] containers = car.GetComponentsInChildren<MeshContainer>();
            if (containers != null && containers.Length > 0)
            {
                foreach (MeshContainer container in containers)
                {
                    container.SetColor(color);
                }
            }

            return ActionResult.Success;
        }

        return ActionResult.Fail;
    }


    /// <summary>
    /// Multiplies VelocityClamp and StartPower by "Speed" on the car root and on every child,
    /// inactive ones included. A multiplier of 0 or below leaves the car unchanged; 1.2 turns a
    /// clamp of 20 into 24.
    /// </summary>
    void SpeedUp( GameObject car )
    {
        float multiplier = blackboard.GetValue<float>("Speed");
        if( multiplier > 0 )
        {
            VelocityLimit vLimit = car.GetComponent<VelocityLimit>();
            if( vLimit != null )
            {
                vLimit.VelocityClamp *= multiplier;
            }

            foreach( VelocityLimit childLimit in car.GetComponentsInChildren<VelocityLimit>(true) )
            {
                // The root's own component also appears in GetComponentsInChildren, so it is
                // skipped here to avoid scaling it twice.
                if( childLimit != vLimit ) childLimit.VelocityClamp *= multiplier;
            }

            WheelTorque wheelTorque = car.GetComponent<WheelTorque>();
            if( wheelTorque != null )
            {
                wheelTorque.StartPower *= multiplier;
            }

            foreach( WheelTorque childTorque in car.GetComponentsInChildren<WheelTorque>(true) )
            {
                if( childTorque != wheelTorque ) childTorque.StartPower *= multiplier;
            }
        }
    }
}
