using UnityEngine;
using System.Collections;

public class SpawnObject : Action, ISpawn
{
    public bool Prewarm;
    public string PrewarmPrefab;
    public float PrewarmLength;
    public float PrewarmDelayMin;
    public float PrewarmDelayMax;

    public MeshContainer.CarColor[] Colors;
    private MeshContainer.CarColor _color;

    public float SpeedModify = 1;



    protected override void Awake()
    {
        base.Awake();

        _color = Colors[Random.Range(0, Colors.Length)];
        blackboard.SetValue<float>("Speed", SpeedModify);
    }

    IEnumerator Start()
    {
        if (Prewarm && PrewarmPrefab != null)
        {
            ObjectPool pref = GameObject.Find(PrewarmPrefab).GetComponent<ObjectPool>();

            Vector3 vec = transform.forward;
            float length = Random.Range(0, PrewarmLength);
            vec *= length;
            Vector3 pos = transform.position + vec;

            yield return new WaitForSeconds(Random.Range(PrewarmDelayMin, PrewarmDelayMax));

            GameObject obj = pref.Retain(pos, transform.rotation);
            if (obj != null)
            {
                SpeedUp(obj);

                MeshContainer[] containers = obj.GetComponentsInChildren<MeshContainer>();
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
        Process();
    }


    public override ActionResult Process()
    {
        string prefab = blackboard.GetValue<string>("Prefab");
        if (prefab != null)
        {
            GameObject pref = GameObject.Find(prefab);
            if (pref == null)
            { 
                Debug.Log(prefab);
                return ActionResult.Fail;
            }

            ObjectPool pool = pref.GetComponent<ObjectPool>();

            MeshContainer.CarColor color = _color;
            if( prefab == "Enemy10xPool" )
            {
                color = MeshContainer.CarColor.BLUE_LIGHT;
            }

            GameObject obj = pool.Retain(transform.position, transform.rotation);
            if (null == obj)
            {
                return ActionResult.Fail;
            }

            SpeedUp(obj);

            MeshContainer[] containers = obj.GetComponentsInChildren<MeshContainer>();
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


    void SpeedUp( GameObject obj )
    {
        float multiplier = blackboard.GetValue<float>("Speed");
        if( multiplier > 0 )
        {
            VelocityLimit vLimit = obj.GetComponent<VelocityLimit>();
            if( vLimit != null )
            {
                vLimit.VelocityClamp *= multiplier;
            }

            foreach( VelocityLimit temp in obj.GetComponentsInChildren<VelocityLimit>(true) )
            {
                if( temp != vLimit ) temp.VelocityClamp *= multiplier;
            }

            WheelTorque wheelTorque = obj.GetComponent<WheelTorque>();
            if( wheelTorque != null )
            {
                wheelTorque.StartPower *= multiplier;
            }

            foreach( WheelTorque temp in obj.GetComponentsInChildren<WheelTorque>(true) )
            {
                if( temp != wheelTorque ) temp.StartPower *= multiplier;
            }
        }
    }
}
