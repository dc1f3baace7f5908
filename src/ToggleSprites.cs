/*
 * Serialized pair of sprites for a toggle's on and off states.
 */
using System;
using UnityEngine;

[Serializable]
public class ToggleSprites
{
	public Sprite onSprite;
	public Sprite offSprite;
}
