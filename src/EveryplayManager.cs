/// <summary>
/// Wraps Everyplay recording: the first StartRecord subscribes Share once, so every later stopped
/// recording opens the sharing modal with game metadata.
/// </summary>
public static class EveryplayManager
{
	static bool _subscribed;

	public static void StartRecord()
	{
		Everyplay.StartRecording();
		if (!_subscribed)
		{
			Everyplay.RecordingStopped += Share;
			_subscribed = true;
		}
	}

	public static void StopRecord()
	{
		Everyplay.StopRecording();
	}

	public static void Share()
	{
		Everyplay.SetMetadata("Game", "Yield");
		Everyplay.ShowSharingModal();
	}

	public static void ShowEveryplay()
	{
		Everyplay.Show();
	}
}
