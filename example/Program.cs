// The start: plays the Unity player's part for the first scene (the launcher) on the stand-ins, steps the
// player loop and prints the game's log and each scene change, until scene "main" is active.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

static class Program
{
	static int Main()
	{
		Host.Reset();
		foreach (string scene in new[] { "Preloader", "Launcher", "main", "Garage" }) Host.RegisterScene(scene);
		Host.RegisterScene("Launcher", BuildLauncher);
		// The main scene is not built here; its scripts reach the game's state events while it loads.
		Host.RegisterScene("main", () => { var events = GameStateEvents.Instance; });
		SceneManager.activeSceneChanged += (from, to) => Console.WriteLine("[host] scene '" + to.name + "' is active at " + Time.time.ToString("0.00") + " s");
		Host.Start("Launcher", typeof(Launcher).Assembly);
		bool loaded = Host.RunUntil(() => SceneManager.GetActiveScene().name == "main", 10f);
		Console.WriteLine("[host] ShowStartAnimation = " + PlayerPrefs.GetInt("ShowStartAnimation") + ", state = " + GameStateEvents.Instance.State + ", errors = " + Host.Exceptions.Count);
		return loaded && Host.Exceptions.Count == 0 ? 0 : 1;
	}

	// What the launcher scene holds: the Launcher with its car holder, blurs, title, logo and loading circle.
	static void BuildLauncher()
	{
		var canvas = new GameObject("Canvas", typeof(RectTransform));
		var launcher = new GameObject("Launcher").AddComponent<Launcher>();
		launcher.gameObject.AddComponent<AudioSource>();
		launcher.CarHolder = new GameObject("CarHolder", typeof(RectTransform));
		launcher.CarHolder.transform.SetParent(canvas.transform);
		launcher.FrontBlur = Child<Image>(canvas, "FrontBlur");
		launcher.BackBlur = Child<Image>(canvas, "BackBlur");
		launcher.Title = Child<Image>(canvas, "Title");
		launcher.GameLogo = Child<AppearHideTween>(canvas, "GameLogo");
		launcher.GameLogo.gameObject.SetActive(false);
		launcher.LoadingCircle = new GameObject("LoadingCircle");
		launcher.LoadingCircle.SetActive(false);
	}

	static T Child<T>(GameObject parent, string name) where T : Component
	{
		var go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent.transform);
		return go.AddComponent<T>();
	}
}
