/*
 * Loads the scene named "Garage" when Load is called, such as from a UI button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadGarage : MonoBehaviour
{
    public void Load()
    {
        SceneManager.LoadScene("Garage");
    }
}
