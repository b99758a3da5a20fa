/*
 * Each physics step, sets the car's height to the road surface and pitches it to match the slope
 * between its front and rear wheel points. Heights come from the level generator's sector at the
 * point's z. A spawn parameter can choose between two profiles: the main-car road, sampled by z,
 * and the enemy road, sampled by x. Where no sector exists, the height is 0.
 */
using UnityEngine;

public class CarElevation : MonoBehaviour, ISpawnParametersReciever {

    [SerializeField]
    private bool _useMainCarRoad;

    [SerializeField] private Transform _frontWheelPosition;
    [SerializeField] private Transform _rearWheelPosition;

    private float _wheelDistance;

    private void Awake() {
        // The wheelbase along local z is measured once and used as the horizontal run for the
        // pitch angle.
        _wheelDistance = Mathf.Abs(_frontWheelPosition.localPosition.z - _rearWheelPosition.localPosition.z);
    }

    private void FixedUpdate() {
        var elevation = GetElevation(transform.position);

        var frontElevation = GetElevation(_frontWheelPosition.position);
        var rearElevation = GetElevation(_rearWheelPosition.position);
        // The pitch is the height difference over the wheelbase: rear 1 above front with a
        // wheelbase of 2 gives atan2(1, 2), about 26.6 degrees.
        var angle = Mathf.Atan2(rearElevation - frontElevation, _wheelDistance) * Mathf.Rad2Deg;
        transform.SetXRotation(angle);
        transform.SetYPosition(elevation);
    }

    public float GetElevation(Vector3 position) {
        if (_useMainCarRoad) {
            return MainRoadElevation(position);
        } else {
            return EnemyRoadElevation(position);
        }
    }

    private float MainRoadElevation(Vector3 position) {
        var sector = OptLevelGenerator.Instance.SectorAtPosition(position.z);
        if (sector == null) return 0;
        return sector.GetMainCarRoadElevationAtPosition(position.z);
    }

    private float EnemyRoadElevation(Vector3 position) {
        var sector = OptLevelGenerator.Instance.SectorAtPosition(position.z);
        if (sector == null) return 0;
        return sector.GetEnemyCarRoadElevationAtPosition(position.x);
    }

    public void OnSpawn(SpawnParameters parameters) {
        var mod = parameters.GetParameter<ModifyElevationRoad>();
        if (mod != null) {
            // The serialized choice is overridden only when the parameter is present.
            _useMainCarRoad = mod.UseMainCarRoad;
        }
    }
}
