/*
 * Small helpers shared by the game and the framework: delayed calls, Unix timestamps, notification
 * and reset times, sprites made from textures, the support mail and list shuffling. GameObjects
 * names the pooled objects that code looks up by enum rather than by string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Util
{
	public enum GameObjects
	{
		enemy_hit_wall_particle
	}

	// Hours from this one until the given morning hour count as night.
	private const int NIGHT_START_HOUR = 22;

	private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static void DelayedCall(float seconds, Action action)
	{
		LeanTween.delayedCall(seconds, action);
	}

	/// <summary>
	/// Seconds since 1970-01-01 UTC; a local or unspecified time is taken as local time.
	/// </summary>
	public static long GetTimestampFromDateTime(DateTime dateTime)
	{
		return (long)(dateTime.ToUniversalTime() - Epoch).TotalSeconds;
	}

	/// <summary>
	/// The UTC time of a timestamp in seconds since 1970-01-01 UTC.
	/// </summary>
	public static DateTime GetDateTimeFromTimestamp(long timestamp)
	{
		return Epoch.AddSeconds(timestamp);
	}

	/// <summary>
	/// Moves a time that falls in the night to the given hour of the following morning.
	/// </summary>
	public static DateTime PostponeToNextDayIfNight(DateTime dateTime, int hour)
	{
		if (dateTime.Hour >= NIGHT_START_HOUR)
		{
			return dateTime.Date.AddDays(1).AddHours(hour);
		}
		if (dateTime.Hour < hour)
		{
			return dateTime.Date.AddHours(hour);
		}
		return dateTime;
	}

	public static TimeSpan GetTimeUntilNextMidnight()
	{
		DateTime now = DateTime.Now;
		return now.Date.AddDays(1) - now;
	}

	public static Sprite CreateDefaultSpriteFromTexture(Texture2D texture)
	{
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.Tight, Vector4.zero);
	}

	public static Sprite GetEmptySprite()
	{
		Texture2D texture = new Texture2D(1, 1);
		texture.SetPixel(0, 0, Color.clear);
		texture.Apply();
		return CreateDefaultSpriteFromTexture(texture);
	}

	/// <summary>
	/// Opens the device's mail app with a support message addressed by the player.
	/// </summary>
	public static void SendMail()
	{
		string subject = Uri.EscapeDataString(Application.productName + " support");
		Application.OpenURL("mailto:?subject=" + subject);
	}

	public static void Shuffle<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T tmp = list[i];
			list[i] = list[j];
			list[j] = tmp;
		}
	}
}
