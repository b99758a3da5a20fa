/*
 * Alternates two materials between two renderers every _interval seconds, and shows one of two
 * objects at a time in step with them. When a renderer carries MainCarMaterial, its NormalMaterial
 * is set instead of the shared material.
 */
using UnityEngine;

public class PingPongMaterialSwap : MonoBehaviour {
    [SerializeField]
    Renderer _first;

    [SerializeField]
    Renderer _second;

    [SerializeField]
    float _interval = 1.0f;

    [SerializeField]
    Material _firstMaterial;

    [SerializeField]
    Material _secondMaterial;

    [SerializeField]
    GameObject _firstObject;

    [SerializeField]
    GameObject _secondObject;

    bool _pingPong;
    MainCarMaterial _firstMainCarMaterial;
    MainCarMaterial _secondMainCarMaterial;

    void OnEnable() {
        _firstMainCarMaterial = _first.GetComponent<MainCarMaterial>();
        _secondMainCarMaterial = _second.GetComponent<MainCarMaterial>();
        // Starts the chain with no delay; each PingPong schedules the next and OnDisable cancels
        // it, while _pingPong keeps its value across re-enables.
        Invoke("PingPong", 0);
    }

    void OnDisable() {
        CancelInvoke("PingPong");
    }

    void PingPong() {
        if (_firstMainCarMaterial == null) {
            // On the first call _pingPong is false, so the first renderer gets _secondMaterial,
            // the second gets _firstMaterial, and only _secondObject is shown.
            _first.sharedMaterial = _pingPong ? _firstMaterial : _secondMaterial;
        }
        else {
            _firstMainCarMaterial.NormalMaterial = _pingPong ? _firstMaterial : _secondMaterial;
        }

        if (_secondMainCarMaterial == null) {
            _second.sharedMaterial = !_pingPong ? _firstMaterial : _secondMaterial;
        }
        else {
            _secondMainCarMaterial.NormalMaterial = !_pingPong ? _firstMaterial : _secondMaterial;
        }

        if (_firstObject != null) {
            _firstObject.SetActive(_pingPong);
        }

        if (_secondObject != null) {
            _secondObject.SetActive(!_pingPong);
        }

        _pingPong = !_pingPong;
        Invoke("PingPong", _interval);
    }

}
