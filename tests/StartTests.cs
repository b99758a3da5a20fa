/*
 * Builds a launcher scene and a main scene, starts at the launcher, then checks that one step sets
 * the start-animation pref, the title fades, and main becomes active with the main-menu state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void J1_Start_LauncherLoadsMain()
	{
		Host.RegisterScene("Launcher", () =>
		{
			// The launcher's references are filled inside the scene builder, so they are set when
			// the scene is built.
			var launcher = Make<Launcher>();
			launcher.gameObject.AddComponent<AudioSource>();
			launcher.CarHolder = new GameObject("CarHolder", typeof(RectTransform));
			launcher.FrontBlur = Make<Image>();
			launcher.BackBlur = Make<Image>();
			launcher.Title = Make<Image>();
			launcher.GameLogo = new GameObject("Logo", typeof(RectTransform)).AddComponent<AppearHideTween>();
			launcher.LoadingCircle = new GameObject("Circle");
		});
		// Reading the instance in main's builder gives the later State check an object to read.
		Host.RegisterScene("main", () => { var events = GameStateEvents.Instance; });
		Host.Start("Launcher", typeof(Launcher).Assembly);
		Assert.NotNull(AdvertisingManager.Instance);
		Host.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("ShowStartAnimation"));
		// The title is captured before running so the fade check reads this same Image.
		Image title = Object.FindObjectOfType<Launcher>().Title;
		Host.Run(2.5f);
		Assert.True(title.color.a < 1f);
		Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "main", 10f));
		Assert.Equal(GameState.MainMenu, GameStateEvents.Instance.State);
		Assert.True(AdvertisingManager.Instance != null);
		NoErrors();
	}
}
