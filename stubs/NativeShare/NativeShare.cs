// Stands in for the native share-sheet plug-in NativeShare: receives the image and text and keeps the last share.
using UnityEngine;

public static class NativeShare
{
	public static string LastText;
	public static Texture2D LastImage;
	public static string LastSubject;
	public static int ShareCount;

	public static void ShareImage(string text, Texture2D texture, string subject)
	{
		LastText = text;
		LastImage = texture;
		LastSubject = subject;
		ShareCount++;
		Debug.Log("[NativeShare] shared " + (texture != null ? texture.width + "x" + texture.height + " image" : "no image") + ": " + text);
	}
}
