/*
 * Tracks how far the main car travels in a run and keeps the best run. A prefab instance is
 * created lazily and kept across scenes, and it listens to GameStateEvents. It records the car's z
 * at game start and converts progress to game units each frame. The first time a run beats a
 * positive best, it plays a sound and raises PassedThroughBestScoreLine; on game over it saves and
 * reports a new best and shows a record message.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class DistanceManager : MonoBehaviour
{
    //----------------------------------------------------------------
    private const float UnityToGameDistance = 0.013f;
    //----------------------------------------------------------------
    private static DistanceManager _instance;
    private float _bestDistance;
    private float _startDistance;
    private bool _soundPlayed;
    //-------------------------------------------------------------
    public event System.Action PassedThroughBestScoreLine = delegate { };
    //-------------------------------------------------------------
    public static DistanceManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = SRResources.Managers.DistanceManager.Instantiate().GetComponent<DistanceManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }
    //------------------------------------------------------------
    public float BestDistance
    {
        get
        {
            return _bestDistance;
        }
        set
        {
            // Only increases are accepted; each new best is saved and sent to Leaderboards as an
            // integer in tenths, so 12.34 reports 123.
            if (value > _bestDistance)
            {
                _bestDistance = value;
                PlayerPrefs.SetFloat("BestScores", _bestDistance);
                Leaderboards.Instance.ReportScore((int)(_bestDistance * 10f));
            }
        }
    }
    //-------------------------------------------------------
    public bool IsBestDistance { get; private set; }
    
    public float CurrentDistance { get; private set; }

    public float TotalDistance {
        get { return MainCar.Instance.CurrentPosition.z; }
    }
    //-------------------------------------------------------------
    void Awake()
    {
        _bestDistance = PlayerPrefs.GetFloat("BestScores", 0f);
        GameStateEvents.Instance.GameStarted += OnStartGame;
        GameStateEvents.Instance.GameOver += OnGameOver;
    }
    //-------------------------------------------------------
    void OnGameOver(string reason)
    {
        // The old best is captured first because the assignment below already raises it when
        // CurrentDistance is higher.
        float localBest = BestDistance;
        BestDistance = CurrentDistance;
        if (CurrentDistance > localBest)
        {
            IsBestDistance = true;
            BestDistance = CurrentDistance;
            Text recordText = GameObject.Find("TopKm").GetComponent<Text>();
            recordText.text = "New Record " + CurrentDistance.ToString("F1");
            recordText.DOFade(1f, 0.5f);
        }
    }
    //--------------------------------------------------------------
    void OnStartGame()
    {
        _soundPlayed = false;
        IsBestDistance = false;
        _startDistance = MainCar.Instance.CurrentPosition.z;
    }
    //-------------------------------------------------------------
    void Update()
    {
        if (GameStateEvents.Instance.IsGameStarted)
        {
            // Keeps updating after game over too, since IsGameStarted covers both Playing and
            // GameOver.
            CurrentDistance =
                (MainCar.Instance.CurrentPosition.z - _startDistance) * UnityToGameDistance;
            // The positive-best check keeps the sound silent on a first run with no saved record,
            // and _soundPlayed limits it to once per run.
            if (!_soundPlayed
                && CurrentDistance > BestDistance
                && BestDistance > 0.0f)
            {
                GetComponent<AudioSource>().Play();
                _soundPlayed = true;
                PassedThroughBestScoreLine();
            }
        }
    }
    //---------------------------------------------------------
}
