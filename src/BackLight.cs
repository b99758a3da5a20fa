/*
 * Switches a tail-light mesh between lit and unlit materials every frame from the car's braking
 * and speed, and keeps it lit after a crash. If a MainCarMaterial is on the same object, the
 * choice goes into its normal and ghost slots rather than onto the renderer, and the ghost
 * material cached in Awake is restored while unlit.
 */
using UnityEngine;
using UnityEngine.Serialization;

[RequireComponent(typeof(MeshRenderer))]
public class BackLight : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] private CarStop _stop;
    [SerializeField] private CarMove _move;
    [SerializeField] private CarInput _input;
    
    [SerializeField] private Material _disabledMaterial;
    [SerializeField] private Material _enabledMaterial;
    private Material _ghostMaterial;
    
    private MeshRenderer _renderer;
    private MainCarMaterial _mainCarMaterial;

    private bool _crashed;

    private bool ShouldBeLighted
    {
        get
        {
            // An unassigned _input or _stop counts as false here, so speed alone decides; a
            // MoveWhenStop of 0.005 still counts as no nudge.
            var isMovingWhenStop = _input != null && Mathf.Abs(_input.MoveWhenStop) > 0.01f;
            var isSpeedingDown = _stop != null && _stop.IsDecelerating;
            var isStopped = _move.Speed < 0.01f;
            return !isMovingWhenStop && (isSpeedingDown || isStopped);
        }
    }

    private void Awake ()
    {
        _renderer = GetComponent<MeshRenderer>();

        _mainCarMaterial = GetComponent<MainCarMaterial>();
        if (_mainCarMaterial != null)
        {
            // Cached before Update starts overwriting GhostMaterial, so the unlit ghost look can
            // come back.
            _ghostMaterial = _mainCarMaterial.GhostMaterial;
        }
            
        _renderer.sharedMaterial = _disabledMaterial;
    }
    
    private void Update()
    {
        if (_crashed)
            return;

        if (_mainCarMaterial == null)
        {
            _renderer.sharedMaterial = ShouldBeLighted ? _enabledMaterial : _disabledMaterial;
        }
        else
        {
            _mainCarMaterial.NormalMaterial = ShouldBeLighted ? _enabledMaterial : _disabledMaterial;
            _mainCarMaterial.GhostMaterial = ShouldBeLighted ? _enabledMaterial : _ghostMaterial;
        }
    }
    
    public void Crash(CrashReason reason)
    {
        _crashed = true;
        _renderer.sharedMaterial = _enabledMaterial;
        if (_mainCarMaterial != null)
        {
            _mainCarMaterial.NormalMaterial = _enabledMaterial;
            _mainCarMaterial.GhostMaterial = _enabledMaterial;
        }
    }
}
