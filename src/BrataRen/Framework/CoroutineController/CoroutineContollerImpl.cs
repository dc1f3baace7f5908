/*
 * Lets code without a MonoBehaviour run and stop Unity coroutines by handing them to
 * SceneAttachment. Stop takes the handle that Start returned.
 */
using System.Collections;
using System.Collections.Generic;
using BrataRen.Framework.SceneAttach;
using UnityEngine;

namespace BrataRen.Framework.CoroutineController
{
	public class CoroutineContollerImpl : ICoroutineController
	{
		public CoroutineContollerImpl()
		{
		}

		public Coroutine Start(IEnumerator enumarator){
			return SceneAttachment.AttachCoroutine (enumarator);
		}

		public void Stop(Coroutine coroutine){
			SceneAttachment.KillCoroutine (coroutine);
		}
	}
}
