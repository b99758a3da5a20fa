// Stand-in for the native share plug-in: keeps what it was asked to share.
using UnityEngine;

public static class ShareManager
{
	public static string Text;
	public static Texture2D Image;

	public static void ShareImage(string text, Texture2D image)
	{
		Text = text;
		Image = image;
	}
}
