/*
 * After the entrance menu has disappeared, waits ten frames through a coroutine attached via
 * SceneAttachment and then re-enables Main's input.
 */
using System;
using System.Collections;
using BrataRen.Framework.SceneAttach;
using MenuSystem;
using UnityEngine;

public class EntranceMenu : Menu
{
	public MenuManager menuManager;

	internal override void Present(Action onComplete)
	{
		onComplete();
	}
	internal override void OnMenuDidDisappear()
	{
		base.OnMenuDidDisappear();
		SceneAttachment.AttachCoroutine(PerformAfter(10, delegate
		{
			Main.GetInstance().EnableInput();
		}));
	}
	/// <summary>
	/// Yields once per frame, frames times, before running work; with 0 it runs work on the
	/// coroutine's first step.
	/// </summary>
	private IEnumerator PerformAfter(int frames, Action work)
	{
		int i = 0;
		while (i < frames)
		{
			yield return null;
			i++;
		}
		work();
	}
}
