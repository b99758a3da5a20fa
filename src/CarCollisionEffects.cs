/*
 * Plays the aftermath of a crash on the first collision after Crash arms it: possible smoke, a
 * punch effect at each contact point, one explosion at the contacts' centre, and random car parts
 * torn off. Crash only raises a flag, and OnCollisionEnter clears it after one round, so one crash
 * gives one set of effects however often the wreck bounces.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TypeSafe;
using UnityEngine;

public class CarCollisionEffects : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] private float _showSmokeChance = 0.25f;
    [SerializeField] private Transform _smokePosition;

    private bool _waitForCollision;
    
    private GameObject _smokePrefab;
    private GameObject _collisionEffectPrefab;
    private GameObject _explosionEffectPrefab;
    
    /// <summary>
    /// The default holds four null slots meant to be filled in the inspector; DetachParts
    /// reshuffles the list on every hit.
    /// </summary>
    [SerializeField] private List<GameObject> _partsThatCanBeDetached = new List<GameObject>
    {
        null, null, null, null
    };

    [SerializeField] private float[] _detachCountVelocitySteps = new[]
    {
        17f, 21f
    };

    private GameObject _smoke;

    private void Awake ()
    {
        _smokePrefab = (GameObject)SRResources.Effects.SmokeDark;
        _collisionEffectPrefab = (GameObject)SRResources.Effects.CollisionPunch;
        _explosionEffectPrefab = (GameObject)SRResources.Effects.CollisionExplosion;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!_waitForCollision)
            return;
        
        ShowSteam();
        ShowCollisionEffect(collision);
        ShowExplosionEffect(collision);
        DetachParts(collision.relativeVelocity.magnitude);
        _waitForCollision = false;
    }

    //Detach parts of car when colide
    private void DetachParts(float relativeSpeed)
    {
        //Sort parts in random order
        _partsThatCanBeDetached = _partsThatCanBeDetached.OrderBy(x => UnityEngine.Random.value).ToList();

        // Each speed threshold exceeded, in order, detaches one more shuffled part, capped by both
        // lengths: with steps 17 and 21, a hit at 15 detaches none, a hit at 19 detaches one and a
        // hit at 25 detaches two.
        var detachCount = 0;
        //From array of velocity find index of hit velocity 
        for (var i = 0; i < _detachCountVelocitySteps.Length && i < _partsThatCanBeDetached.Count && _detachCountVelocitySteps[i] < relativeSpeed; i++)
        {
            detachCount = i + 1;

            var part = _partsThatCanBeDetached[i];
            StartCoroutine("Detach", part);
        }
    }

    private IEnumerator Detach(GameObject partToDetach)
    {
        var wheelCollider = partToDetach.GetComponent<WheelCollider>();
        if (wheelCollider != null)
        {
            wheelCollider.enabled = false;
        }

        yield return new WaitForSeconds(0.05f);

        //Detach
        partToDetach.transform.parent = null;
        
        //Apply velocity
        var body = partToDetach.GetComponent<Rigidbody>();
        if (body == null)
        {
            body = partToDetach.AddComponent<Rigidbody>();
        }
        body.mass = 20;
        // The freed part takes the car body's current velocity, so it carries on with the wreck
        // rather than dropping from rest.
        body.velocity = GetComponent<Rigidbody>().velocity;
        
        //Add collider
        var meshCollider = new GameObject().AddComponent<MeshCollider>();
        // A new child object copies the part's first child mesh and that mesh's local pose into a
        // MeshCollider.
        var meshFilter = partToDetach.GetComponentInChildren<MeshFilter>();
        meshCollider.transform.parent = partToDetach.transform;
        meshCollider.sharedMesh = meshFilter.sharedMesh;
        meshCollider.transform.localPosition = meshFilter.transform.localPosition;
        meshCollider.transform.localRotation = meshFilter.transform.localRotation;
        // Unity only lets convex mesh colliders collide on a non-kinematic rigidbody.
        meshCollider.convex = true;
    }

    //Show steam if required
    private void ShowSteam()
    {
        if (UnityEngine.Random.Range(0f, 1f) < _showSmokeChance)
        {
            // Spawned at _smokePosition, or at this object when that is unset, and parented to
            // _smokePosition so it follows it; when unset, the smoke stays at its world point.
            _smoke = Instantiate(_smokePrefab, (_smokePosition != null ? _smokePosition : transform).position, Quaternion.identity);
            _smoke.transform.parent = _smokePosition;
        }
    }

    private void ShowExplosionEffect(Collision collision)
    {
        if (_explosionEffectPrefab == null)
            return;

        var contacts = collision.contacts;
        if (contacts == null || contacts.Length <= 0)
            return;

        // Placed at the centre of the contacts' bounding box: contacts at (0,0,0) and (2,0,4) give
        // (1,0,2).
        var min = contacts[0].point;
        var max = contacts[0].point;
        foreach (var contact in contacts)
        {
            min = Vector3.Min(min, contact.point);
            max = Vector3.Max(max, contact.point);
        }
        
        Instantiate(_explosionEffectPrefab, Vector3.Lerp(min, max, 0.5f), transform.rotation);
    }
    
    private void ShowCollisionEffect(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            var effect = Instantiate(_collisionEffectPrefab, contact.point, Quaternion.LookRotation(contact.normal));
            // Scale runs from 0.2 at rest to 2 at a relative speed of 15 and is clamped there by
            // Lerp; a speed of 7.5 gives 1.1.
            effect.transform.localScale = Vector3.Lerp(new Vector3(0.2f, 0.2f, 0.2f), new Vector3(2f, 2f, 2f), collision.relativeVelocity.magnitude / 15f);
        }
    }

    public void Crash(CrashReason reason)
    {
        _waitForCollision = true;
    }
}
