/*
 * Play fires the game-start event on the shared GameStateEvents instance.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    public void Play()
    {
        GameStateEvents.Instance.FireStartGame();
    }
}
