/*
 * One render request for GameObjectRenderer: the object to draw, the picture size, what to do with the
 * finished texture, and the optional background, offset, scale, overlays and clean-up flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RenderConf
{
	public GameObject ToRender;
	public int Width;
	public int Height;
	public Action<Texture2D> Outro;

	public bool CloneMainObject;
	public bool IsObjectUIElement;
	public bool CleanUpMainObject;
	public bool CleanUpOverlayObjects;
	public List<GameObject> OverlayObjs;

	public Color? BackgroundColor;
	public Vector3? PositionOffset;
	public Vector3? Scale;

	public RenderConf (GameObject main, int width, int height, Action<Texture2D> didRenderTexture)
	{
		ToRender = main;
		Width = width;
		Height = height;
		Outro = didRenderTexture;
	}
}
