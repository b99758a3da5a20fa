// Stand-in for the Everyplay screen-recording plug-in (not the service): keeps the recording state and what it was asked.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static event System.Action RecordingStopped;
	public static readonly Dictionary<string, object> Metadata = new();
	public static int SharingModalShown;
	public static int Shown;
	static bool recording;

	public static bool IsRecording()
	{
		return recording;
	}

	public static void StartRecording()
	{
		recording = true;
	}

	public static void StopRecording()
	{
		if (recording)
		{
			recording = false;
			RecordingStopped?.Invoke();
		}
	}

	public static void SetMetadata(string key, object value)
	{
		Metadata[key] = value;
	}

	public static void ShowSharingModal()
	{
		SharingModalShown++;
	}

	public static void Show()
	{
		Shown++;
	}
}

public class EveryplaySettings : ScriptableObject
{
}
