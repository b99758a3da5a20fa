using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Generates and fires events about game states
/// </summary>
public class GameStateEvents {


    // singleton
    //------------------------------------------------------------------------------------------
    static GameStateEvents instance;
    /// <summary>
    /// Subscribes once for the process lifetime. The instance is created on first access, so scene
    /// changes before that are not seen.
    /// </summary>
    private GameStateEvents() {
        //on any scene loaded
        SceneManager.activeSceneChanged += LevelLoaded;
    }
    public static GameStateEvents Instance {
        get {
            if (instance == null)
                instance = new GameStateEvents();
            return instance;
        }
    }


    /// <summary>
    /// current state of the game
    /// </summary>
    public GameState State { get; private set; }
    public bool IsGameStarted {
        // Also true after game over, so per-frame game logic keeps running until a scene load
        // changes State.
        get { return State == GameState.Playing || State == GameState.GameOver; }
    }

    /// <summary>
    /// fired if game state changed
    /// parameter is new game state
    /// </summary>
    public event Action<GameState> GameStateChanged = delegate { };

    /// <summary>
    /// fired if game over
    /// parameter is string with reason
    /// </summary>
    public event Action<string> GameOver = delegate {};
    
    /// <summary>
    /// fired if game started from main menu
    /// </summary>
    public event System.Action GameStarted = delegate {};

    /// <summary>
    /// fired if restarted by going to main menu and choose play (or tap button on “Game Over”
    /// </summary>
    public event System.Action LevelRestarted = delegate {};

    public event System.Action MovedToGarage = delegate {};

    public event System.Action Crashed = delegate {};


    public int GameOverCount {
        // Persisted across sessions in PlayerPrefs.
        get { return PlayerPrefs.GetInt("GameOverCount", 0); }
        private set { PlayerPrefs.SetInt("GameOverCount", value); }
    }


    // event generation
    //------------------------------------------------------------------------------------------
    void LevelLoaded(Scene prevScene, Scene newScene) {
        // Any scene other than these two leaves State unchanged and fires nothing.
        if (newScene.name == SRScenes.main.name) {
            State = GameState.MainMenu;
            // State is set before the events fire, so handlers read the new State.
            LevelRestarted();
            GameStateChanged(State);
        }
        if (newScene.name == SRScenes.Garage.name) {
            State = GameState.Garage;
            MovedToGarage();
            GameStateChanged(State);
        }
    }
    
    public void FireStartGame() {
        State = GameState.Playing;
        GameStarted();
        GameStateChanged(State);
    }

    public void FireGameOver(string reason) {
        Debug.Log("GameOver: " + reason);

        State = GameState.GameOver;

        // Incremented before GameOver fires, so handlers see a count that includes this game over.
        GameOverCount++;

        GameOver(reason);
        GameStateChanged(State);
    }
    
    public void FireCrash()
    {
        // A crash does not change State.
        Crashed();
    }    
}
