/*
 * Places a "Last Record" label along the road at the depth that matches the stored best distance
 * when a game starts, and turns on particles when the car crosses that line. It subscribes to both
 * events on enable and unsubscribes on disable. With no best distance stored yet (zero), nothing
 * is shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BestScoreOnRoad : MonoBehaviour {

    [SerializeField]
    private Text TextLabel;
    [SerializeField]
    private GameObject Particles;

    private void OnEnable()
    {
        GameStateEvents.Instance.GameStarted += OnStartPlay;
        DistanceManager.Instance.PassedThroughBestScoreLine += OnBestScore;
    }

    private void OnDisable()
    {
        GameStateEvents.Instance.GameStarted -= OnStartPlay;
        DistanceManager.Instance.PassedThroughBestScoreLine -= OnBestScore;
    }

    private void OnBestScore()
    {
        Particles.SetActive(true);
    }

    public void OnStartPlay () {
        var distance = DistanceManager.Instance.BestDistance;
        if (distance == 0)
            return;

        TextLabel.gameObject.SetActive(true);

        var levelLength = 1000f;
        // The best distance is scaled at 1000 units per 13 and measured from the car's current
        // depth, e.g. 2.6 becomes 2.6 / 13 * 1000 = 200 units ahead of the car.
        var z = distance / 13f * levelLength + MainCar.Instance.CurrentPosition.z;
        transform.position = new Vector3(TextLabel.transform.position.x, TextLabel.transform.position.y, z);

        TextLabel.text = "Last Record: " + distance.ToString("F1") + " KM";
        TextLabel.transform.Translate(Camera.main.transform.forward * -10f, Space.World);
	}
}
