/*
 * Reloads the scene named "main". RestartFast first stores a PlayerPrefs "Restart" flag of 1 and
 * saves it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class RestartLevel : Action
{

	public override ActionResult Process()
	{
		Restart();
		return ActionResult.Success;
	}



	public void Restart()
	{
		SceneManager.LoadScene("main");
	}


    public void RestartFast()
    {
        PlayerPrefs.SetInt("Restart", 1);
        // Saved before the reload, so the flag is written out before the new scene starts.
        PlayerPrefs.Save();
        SceneManager.LoadScene("main");
    }

}
