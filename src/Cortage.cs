/*
 * Spawns a group of cars from prefabs at their marker transforms, forwards the spawn parameters
 * this object received, and then destroys itself. Every car after the first also gets the
 * sensor-shortening parameter.
 */
using System;
using UnityEngine;

public class Cortage : MonoBehaviour, ISpawnParametersReciever {
    [Serializable]
    private class CortageCar {
        public Transform Location;
        public GameObject Prefab;
    }

    [SerializeField]
    private CortageCar[] _cars;

    private SpawnParameters _params;

    private void Start() {
        for (int i = 0; i < _cars.Length; i++) {
            var car = Instantiate(_cars[i].Prefab, _cars[i].Location.position, _cars[i].Location.rotation);
            if (i > 0) {
                car.SendSpawnParameters(_params, new ObstacleSensorShorteningSpawnParameter());
            } else if( _params != null ) {
                car.SendSpawnParameters(_params);
            }
        }
        // Parameters are forwarded only if OnSpawn ran before Start.
        Destroy(gameObject);
    }

    public void OnSpawn(SpawnParameters parameters) {
        _params = parameters;
    }
}
