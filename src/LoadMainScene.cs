/*
 * Loads the scene named "main" when Load is called, such as from a UI button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMainScene : MonoBehaviour
{
    public void Load()
    {
        SceneManager.LoadScene("main");
    }
}
