/*
 * Slides two banks of cloud sprites, with matching shadows, over the screen and off it, treating
 * each object's local X recorded in Awake as its covering position. Out pushes left clouds 1200
 * units left and right clouds 1200 units right; in brings them back. Both public entry points
 * first snap to the opposite state, so every animation starts from a known place. All tweens
 * ignore time scale, so they run while the game is paused.
 */
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class CloudsAnimator : MonoBehaviour
	{
		[SerializeField]
		private GameObject[] leftClouds;
		private float[] leftCloudOriginalPos;
		[SerializeField]
		private GameObject[] leftShadows;
		private float[] leftShadowOriginalPos;
		[SerializeField]
		private GameObject[] rightClouds;
		private float[] rightCloudOriginalPos;
		[SerializeField]
		private GameObject[] rightShadows;
		private float[] rightShadowOriginalPos;
		/// <summary>
		/// Starts true because Awake records the clouds' scene positions as their in positions.
		/// </summary>
		private bool isCloudsIn = true;
		private void Awake()
		{
			// Shadows are indexed by the matching cloud's index, so each shadow array must be at
			// least as long as its cloud array.
			leftCloudOriginalPos = new float[leftClouds.Length];
			leftShadowOriginalPos = new float[leftShadows.Length];
			rightCloudOriginalPos = new float[rightClouds.Length];
			rightShadowOriginalPos = new float[rightShadows.Length];
			for (int i = 0; i < leftClouds.Length; i++)
			{
				leftCloudOriginalPos[i] = leftClouds[i].transform.localPosition.x;
				leftShadowOriginalPos[i] = leftShadows[i].transform.localPosition.x;
			}
			for (int j = 0; j < rightClouds.Length; j++)
			{
				rightCloudOriginalPos[j] = rightClouds[j].transform.localPosition.x;
				rightShadowOriginalPos[j] = rightShadows[j].transform.localPosition.x;
			}
		}
		/// <summary>
		/// Each cloud gets a random duration between 70% and 100% of animateTime, shared with its
		/// shadow so the pair moves together. The callback is scheduled at animateTime + 0.01,
		/// after the slowest cloud. Example: animateTime 1 gives durations from 0.7 to 1 and the
		/// callback at 1.01 seconds.
		/// </summary>
		private void AnimateCloudsOut(float animateTime, Action onComplete)
		{
			isCloudsIn = false;
			LeanTweenType ease = LeanTweenType.easeInBack;
			for (int i = 0; i < leftClouds.Length; i++)
			{
				float time = UnityEngine.Random.Range(animateTime * 0.7f, animateTime);
				MoveCloud(leftClouds[i], leftCloudOriginalPos[i], leftCloudOriginalPos[i] - 1200f, time, ease);
				MoveCloud(leftShadows[i], leftShadowOriginalPos[i], leftShadowOriginalPos[i] - 1200f, time, ease);
			}
			for (int j = 0; j < rightClouds.Length; j++)
			{
				float time2 = UnityEngine.Random.Range(animateTime * 0.7f, animateTime);
				MoveCloud(rightClouds[j], rightCloudOriginalPos[j], rightCloudOriginalPos[j] + 1200f, time2, ease);
				MoveCloud(rightShadows[j], rightShadowOriginalPos[j], rightShadowOriginalPos[j] + 1200f, time2, ease);
			}
			LeanTween.delayedCall(animateTime + 0.01f, (Action)delegate
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}).setIgnoreTimeScale(true);
		}
		private void AnimateCloudsIn(float animateTime, Action onComplete)
		{
			isCloudsIn = true;
			LeanTweenType ease = LeanTweenType.easeOutBack;
			for (int i = 0; i < leftClouds.Length; i++)
			{
				float time = UnityEngine.Random.Range(animateTime * 0.7f, animateTime);
				MoveCloud(leftClouds[i], leftCloudOriginalPos[i] - 1200f, leftCloudOriginalPos[i], time, ease);
				MoveCloud(leftShadows[i], leftShadowOriginalPos[i] - 1200f, leftShadowOriginalPos[i], time, ease);
			}
			for (int j = 0; j < rightClouds.Length; j++)
			{
				float time2 = UnityEngine.Random.Range(animateTime * 0.7f, animateTime);
				MoveCloud(rightClouds[j], rightCloudOriginalPos[j] + 1200f, rightCloudOriginalPos[j], time2, ease);
				MoveCloud(rightShadows[j], rightShadowOriginalPos[j] + 1200f, rightShadowOriginalPos[j], time2, ease);
			}
			LeanTween.delayedCall(animateTime + 0.01f, (Action)delegate
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}).setIgnoreTimeScale(true);
		}
		/// <summary>
		/// A zero duration, as in the snapping calls where Random.Range(0, 0) is 0, sets X directly
		/// instead of creating a tween.
		/// </summary>
		private void MoveCloud(GameObject cloud, float from, float to, float time, LeanTweenType ease)
		{
			if (Mathf.Approximately(time, 0f))
			{
				cloud.transform.localPosition = new Vector3(to, cloud.transform.localPosition.y, cloud.transform.localPosition.z);
				return;
			}
			LTDescr lTDescr = LeanTween.moveLocalX(cloud, to, time);
			lTDescr.setFrom(from);
			lTDescr.setEase(ease);
			lTDescr.setIgnoreTimeScale(true);
		}
		/// <summary>
		/// If the clouds are already in, they are first snapped out instantly so the animation
		/// visibly comes in from off screen.
		/// </summary>
		public void StartAnimateCloudIn(float animateTime, Action onComplete)
		{
			if (isCloudsIn)
			{
				AnimateCloudsOut(0f, null);
			}
			AnimateCloudsIn(animateTime, onComplete);
		}
		public void StartAnimateCloudsOut(float animateTime, Action onComplete)
		{
			if (!isCloudsIn)
			{
				AnimateCloudsIn(0f, null);
			}
			AnimateCloudsOut(animateTime, onComplete);
		}
	}
}
