// Stand-in for the native screenshot plug-in: a blank screenshot; saved images are files under persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<Texture2D> OnScreenshotTaken;

	public static void GetScreenshot()
	{
		OnScreenshotTaken?.Invoke(new Texture2D(Screen.width, Screen.height));
	}

	public static void SaveImage(Texture2D texture, string fileName, string fileType)
	{
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, fileName + "." + fileType), texture.EncodeToJPG());
	}
}
