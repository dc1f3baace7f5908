/*
 * Shows a live event's region map and moves a player marker to the saved stage. OnMenuWillAppear
 * must run first: it instantiates the region once, reads the stage index and, on the first
 * showing, snaps the player there. OnMenuDidAppear then refreshes the stage points and runs
 * MapSequence, which lets half a second pass since will-appear, moves the player (instantly on the
 * first showing, tweened afterwards) and clears the first-showing flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace BrataRen.Bounzy {
	using BrataRen.Framework;
	using BrataRen.Framework.SceneAttach;

	public class EventMapController : MonoBehaviour {
		[SerializeField]
		private GameObject playerIndicatorOnStage;
		[SerializeField]
		private RectTransform regionParent;
		[SerializeField]
		private RectTransform player;

		private LTDescr playerMoveTween;
		private EventMapRegion regionScript;

		private int playerSavedStage;
		private bool menuDidLoad;
		private float menuLoadTime;
		/// <summary>
		/// True until the first MapSequence finishes; while set, moves are instant instead of
		/// animated.
		/// </summary>
		private bool initializingMap = true;

		public void OnMenuWillAppear() {
			if(regionScript == null) {
				SetEventDisplay();
			}

			playerSavedStage = LiveEventUtils.GetStageIndex();

			if(initializingMap) {
				SceneAttachment.AttachCoroutine(MovePlayerToStage(playerSavedStage, true));
				playerIndicatorOnStage.SetActive(true);
			}
			else {
				playerIndicatorOnStage.SetActive(false);
			}

			menuLoadTime = Time.time;
		}

		public void OnMenuDidAppear() {
			regionScript.UpdateStagePointsCompleted();

			SceneAttachment.AttachCoroutine(MapSequence());
		}

		void SetEventDisplay() {
			GameObject regionPrefab = LoadRegionWithIndex(LiveEventUtils.GetEventId());
			GameObject regionInstance = Instantiate(regionPrefab) as GameObject;

			RectTransform thisTransform = regionInstance.GetComponent<RectTransform>();
			thisTransform.SetParent(regionParent, false);
			thisTransform.SetSiblingIndex(1);
			thisTransform.localPosition = Vector3.zero;

			regionInstance.SetActive(true);
			regionScript = regionInstance.GetComponent<EventMapRegion>();
		}

		IEnumerator MapSequence() {
			// Counts from OnMenuWillAppear: if did-appear came 0.2 s later, this waits 0.3 s; once
			// 0.5 s have passed the wait is non-positive.
			yield return new WaitForSeconds(0.5f - (Time.time - menuLoadTime));

			// move player if stage has changed
			yield return StartCoroutine(MovePlayerToStage(playerSavedStage, instantMove: initializingMap));

			playerIndicatorOnStage.SetActive(true);

			initializingMap = false;
		}

		IEnumerator MovePlayerToStage(int stage, bool instantMove = false) {
			// Clamps into the event's stage range: with 5 stages, a saved index of 7 becomes 4 and
			// -1 becomes 0.
			stage = Mathf.Clamp(stage, 0, LiveEventUtils.LiveEventDetails.stageCount - 1);
			RectTransform pointTransform = regionScript.GetStagePoint(stage);

			if(Mathf.Approximately(Vector3.Distance(pointTransform.position, player.position), 0)) {
				instantMove = true;
			}

			if(instantMove) {
				player.position = pointTransform.position;
				SetPlayerIndicator(pointTransform);
				yield break;
			}

			GameServices.GetAudioService().PlayEffect("magemoving");
			playerMoveTween = LeanTween.move(player.gameObject, pointTransform, 0.65f);
			playerMoveTween.setOnComplete(() => {
				player.position = pointTransform.position;
				playerMoveTween = null;
			});

			SetPlayerIndicator(pointTransform);

			// Waits the same 0.65 s as the tween, so MapSequence resumes only after the move has
			// finished.
			yield return new WaitForSeconds(0.65f);
		}

		void SetPlayerIndicator(Transform parent) {
			// Reparents to the stage point's parent at sibling index 0, so the indicator is drawn
			// beneath the other children there.
			playerIndicatorOnStage.transform.SetParent(parent.parent, false);
			playerIndicatorOnStage.transform.SetSiblingIndex(0);
			playerIndicatorOnStage.transform.position = parent.position;
			playerIndicatorOnStage.SetActive(true);
		}

		// static helper functions
		public static GameObject LoadRegionWithIndex(string id) {
			return Resources.Load<GameObject>("Prefab/EventMapParts/" + id);
		}

		public static Sprite GetGoldChestSprite(bool isOpen) {
			return isOpen ? RegionFactory.Instance.goldChestOpened : RegionFactory.Instance.goldChest;
		}

		public static Sprite GetDiamondChestSprite(bool isOpen) {
			return isOpen ? RegionFactory.Instance.diamondChestOpened : RegionFactory.Instance.diamondChest;
		}
	}
}
