/*
 * Breaks off up to two wheels when a collision is hard enough. The blackboard's collision velocity
 * is compared against two thresholds, that many wheels are picked at random, and their
 * WheelColliders are removed. A delayed coroutine then frees each wheel as its own physics body.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TryDetachWheels : Action {
    public Mesh ColliderMesh;
    public float Treshold1;
    public float Treshold2;

    public GameObject[] Wheels;

    private Rigidbody _body;

    protected override void Awake() {
        base.Awake();
        _body = GetComponent<Rigidbody>();
    }

    public override ActionResult Process() {
        var collisionVelocity = blackboard.GetValue<Vector3>("CollisionVelocity");
        var magnitude = collisionVelocity.magnitude;

        // One wheel is added per threshold reached: with Treshold1 at 5 and Treshold2 at 10, a
        // speed of 7 detaches one wheel and a speed of 12 detaches two.
        var count = 0;
        if (magnitude >= Treshold1) {
            count++;
        }

        if (magnitude >= Treshold2) {
            count++;
        }

        if (count == 0) {
            return ActionResult.Fail;
        }

        var wheelsToDetach = new GameObject[count];

        GameObject prev = null;

        for (int i = 0; i < wheelsToDetach.Length; i++) {
            var index = Random.Range(0, Wheels.Length);
            var wheel = Wheels[index];
            // If the random pick repeats the previous wheel, the neighbouring index is used
            // instead, stepping down from the last slot, so two consecutive picks differ.
            if (prev == wheel) {

                if (index == Wheels.Length - 1) {
                    index--;
                }
                else {
                    index++;
                }

                wheel = Wheels[index];
            }

            prev = wheel;
            wheelsToDetach[i] = wheel;
        }

        foreach (var wheel in wheelsToDetach) {
            var collider = wheel.GetComponent<WheelCollider>();
            Destroy(collider);

            StartCoroutine("Detach", wheel);
        }

        return ActionResult.Success;
    }

    private IEnumerator Detach(GameObject selected) {
        // After a 0.05 second wait the wheel is unparented and given a body of mass 20 moving at
        // the car's velocity, plus a convex mesh collider.
        yield return new WaitForSeconds(0.05f);

        selected.transform.parent = null;

        var body = selected.GetComponent<Rigidbody>();
        if (body == null) {
            body = selected.AddComponent<Rigidbody>();
        }

        body.mass = 20;
        body.velocity = _body.velocity;

        var meshCollider = selected.AddComponent<MeshCollider>();
        meshCollider.convex = true;
    }
}
