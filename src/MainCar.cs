/*
 * Holds the player's car as a static instance and handles its crashes: shakes the camera for
 * accident and pit crashes, fires the crash event, then ends the game at zero health or spends one
 * health and respawns. The respawn waits five seconds, destroys this car, spawns a fresh copy of
 * the selected prefab at the crash's z distance, and starts the revive ghost powerup.
 */
using System.Collections;
using TypeSafe;
using UnityEngine;
using UnityEngine.Serialization;

public class MainCar : MonoBehaviour, ICrashEventHandler
{
    [SerializeField] [FormerlySerializedAs("_logic")]
    private Transform _rigidbody;

    [SerializeField] private Transform _logicbody;

    [SerializeField] private int _insuranceCost = 100;

    private bool _crashed;

    public static MainCar Instance { get; private set; }

    public Vector3 CurrentPosition => _rigidbody.position;

    public Vector3 CurrentLogicPosition => _logicbody.position;

    public CarMove MoveComponent { get; private set; }

    public Transform LogicBody => _logicbody;

    public Transform RigidBody => _rigidbody;

    public int InsuranceCost => _insuranceCost;

    private void Awake()
    {
        // The newest car overwrites Instance; CrashRevive clears it before spawning the next one.
        Instance = this;
        MoveComponent = _logicbody.GetComponent<CarMove>();
    }

    private void OnEnable()
    {
        GameStateEvents.Instance.GameOver += OnGameOver;
    }

    private void OnDisable()
    {
        GameStateEvents.Instance.GameOver -= OnGameOver;
    }

    private void OnGameOver(string reason)
    {
        _logicbody.gameObject.SetActive(false);
    }

    public void Crash(CrashReason reason)
    {
        // A second crash while the first is still pending does nothing, so it cannot spend another
        // health or start a second respawn.
        if (_crashed)
            return;
        
        if(reason == CrashReason.CarAccident || reason == CrashReason.Pit)
            OptCameraFollow.Instance.StartShake(1f, 1f);

        _crashed = true;
        GameStateEvents.Instance.FireCrash();

        if (HealthManager.Instance.Health == 0)
            GameStateEvents.Instance.FireGameOver(reason.ToString());
        else
        {
            HealthManager.Instance.Health--;
            Revive();
        }
    }

    public void Revive()
    {
        StartCoroutine(CrashRevive());
    }

    private IEnumerator CrashRevive()
    {
        // Captured before the wait so the new car resumes at the distance where this one crashed.
        var crashDistance = _logicbody.position.z;
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
        Instance = null;
        var carResources = SRResources.MainCars.GetContents<GameObject>();
        var carNum = PlayerPrefs.GetInt("SelectedCar");
        Resource<GameObject> car = carResources.Find(prefabResource => prefabResource.Name.StartsWith(carNum + " "));
        var newMainCar = Instantiate(car.Load()).GetComponent<MainCar>();
        newMainCar.LogicBody.SetZPosition(crashDistance);
        // The physics body is placed on the logic body so both start from the same point.
        newMainCar.RigidBody.position = newMainCar.LogicBody.position;
        newMainCar.PlayReviveSound();
        PowerupManager.Instance.ActivatePowerup(SRResources.Powerups.ReviveGhostPowerup);
        _crashed = false;
    }

    private void PlayReviveSound()
    {
        GetComponent<MainCarSounds>().PlayRevive();
    }
}
