/*
 * Provides a static game-over check that reads the IsGameOver blackboard value of the most
 * recently awakened Game. It returns false before any Awake or while the value is unset.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    private static Game _instance;
    private static Blackboard _blackboard;

    private void Awake()
    {
        _instance = this;
        _blackboard = _instance.GetComponent<Blackboard>();
    }

    public static bool IsGameOver()
    {
        if (_blackboard == null)
            return false;
        object isGameOver = _blackboard.GetValue("IsGameOver");
        if (isGameOver == null)
            return false;
        return (bool) isGameOver;
    }
}
