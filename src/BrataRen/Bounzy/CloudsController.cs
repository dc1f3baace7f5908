/*
 * Exposes the cloud transition through a static instance set in Awake. While clouds come in, the
 * GraphicRaycaster blocker is enabled so UI taps are ignored until they finish. After clouds go
 * out, the callback runs first and then the cloud object is deactivated.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class CloudsController : MonoBehaviour
	{
		public static CloudsController instance;
		[SerializeField]
		private CloudsAnimator cloudsAnimator;
		[SerializeField]
		private GraphicRaycaster blocker;
		private void Awake()
		{
			instance = this;
			blocker.enabled = false;
		}
		public void StartAnimateCloudsIn(float animateTime, Action onComplete)
		{
			cloudsAnimator.gameObject.SetActive(true);
			blocker.enabled = true;
			cloudsAnimator.StartAnimateCloudIn(animateTime, delegate
			{
				blocker.enabled = false;
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}
		public void StartAnimateCloudsOut(float animateTime, Action onComplete)
		{
			cloudsAnimator.StartAnimateCloudsOut(animateTime, delegate
			{
				if (onComplete != null)
				{
					onComplete();
				}
				cloudsAnimator.gameObject.SetActive(false);
			});
		}
	}
}
