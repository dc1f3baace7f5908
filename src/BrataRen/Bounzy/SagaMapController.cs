/*
 * Drives a scrolling saga map in a Unity UI. When the menu appears, a coroutine sequence asks the
 * shared SagaMapObject to clone region prefabs as needed, places or animates the player marker
 * onto its current stage point, and smoothly scrolls the ScrollRect to it. The SagaMapObject and
 * the stage sprites are held in static fields filled in Awake, so the static getters only work
 * after an instance has awoken. An overlay blocks map input while the sequence runs. It is
 * released when the sequence ends, or when a touch or click cuts a player move short.
 */
using yunCore;
using System.Collections;

namespace BrataRen.Bounzy {
	using UnityEngine;
	using UnityEngine.UI;

	public class SagaMapController : MonoBehaviour {

		/// <summary>
		/// The on-stage marker is moved next to the current stage point; the top and bottom arrows
		/// point to the player when it is scrolled out of view.
		/// </summary>
		[SerializeField]
		private GameObject playerIndicatorOnStage, playerIndicatorTop, playerIndicatorBottom;
		[SerializeField]
		private GameObject blockSagaMapInteraction;
		[SerializeField]
		private RectTransform mapPartsParent;
		[SerializeField]
		private ScrollRect mapPartsScroll;
		[SerializeField]
		private RectTransform player;
		/// <summary>
		/// Passed to SagaMapObject, which uses it to offset and normalise scroll targets.
		/// </summary>
		[SerializeField]
		private float regionHeight;
		[SerializeField]
		private CloudsAnimator topRegionClouds;

		/// <summary>
		/// Set by OnMenuDidAppear; MapSequence waits on it before focusing the map.
		/// </summary>
		private bool menuDidLoad;
		private float menuLoadTime;

		[SerializeField]
		private Sprite passivePointSprite;
		[SerializeField]
		private Sprite completedPointSprite;
		[SerializeField]
		private Sprite activePointSprite;

		/// <summary>
		/// Static copies of the serialized sprites, so code without a controller reference can get
		/// them; they stay null until Awake runs.
		/// </summary>
		private static Sprite PassivePointSprite;
		private static Sprite CompletedPointSprite;
		private static Sprite ActivePointSprite;

		/// <summary>
		/// Replaced by a new SagaMapObject, with an empty region list, on each Awake.
		/// </summary>
		private static SagaMapObject sagaMap;

		public float VerticalNormalizedPos{
			get{
				return mapPartsScroll.verticalNormalizedPosition;
			}
		}

		public float PlayerYPos{
			get{
				return player.localPosition.y;
			}
		}

		public float MapPartsHeight{
			get{
				return mapPartsParent.rect.height;
			}
		}

		private void Awake(){
			sagaMap = new SagaMapObject (this, regionHeight);
			PassivePointSprite = passivePointSprite;
			CompletedPointSprite = completedPointSprite;
			ActivePointSprite = activePointSprite;
			// The map is created before this listener is added, so SetVisibleElements always finds
			// a SagaMapObject.
			mapPartsScroll.onValueChanged.AddListener (SetVisibleElements);
			BlockScrollInteraction (false);
		}

		private void Update(){
			// Any touch or held mouse button cancels a running move tween. The tween's completion
			// callback then snaps the player to the stage and nulls PlayerMoveTween, so this block
			// runs at most once per move.
			if (sagaMap.PlayerMoveTween != null) {
				if (Input.touchCount > 0 || Input.GetMouseButton(0)) {
					LeanTween.cancel (sagaMap.PlayerMoveTween.id);
					sagaMap.PlayerMoveTween.callOnCompletes ();
					playerIndicatorOnStage.SetActive (true);
					BlockScrollInteraction (false);
				}
			}
		}

		public void OnMenuWillAppear(){
			StartCoroutine (MapSequence ());
			menuLoadTime = Time.time;
		}

		public void OnMenuDidAppear(){
			menuDidLoad = true;
		}

		public void BlockScrollInteraction(bool isBlock){
			blockSagaMapInteraction.SetActive (isBlock);
		}

		public void FocusMapToplayer(){
			StartCoroutine (FocusMapToPlayer ());
		}

		/// <summary>
		/// Instantiates the prefab under the content rect with worldPositionStays false, so its
		/// local layout is kept, and makes it the first child ahead of earlier parts.
		/// </summary>
		public GameObject AddNewSagaPart (GameObject part){
			part = Instantiate (part);
			part.transform.SetParent (mapPartsParent, false);
			part.transform.SetSiblingIndex (0);
			part.SetActive (true);
			return part;
		}

		private IEnumerator MapSequence(){
			BlockScrollInteraction (true);
			sagaMap.CloneRegionsIfNeeded ();
			// Waits one frame after cloning, before player and content positions are read below.
			yield return 1;
			// On the first visit the player is placed instantly and the scroll jumps to it. On
			// later visits the on-stage marker stays hidden until the move finishes.
			if (sagaMap.InitializingMap) {
				StartCoroutine (MovePlayerToStage (true));
				mapPartsScroll.verticalNormalizedPosition = sagaMap.GetNormalizedScrollPosition ();
				SetVisibleElements (mapPartsScroll.normalizedPosition);
			} else {
				playerIndicatorOnStage.SetActive (false);
			}
			while (!menuDidLoad) {
				yield return 1;
			}
			// Pads the delay to 0.5 s after OnMenuWillAppear: if appearing took 0.3 s, this waits
			// 0.2 s. Once more than 0.5 s has passed the requested time is negative.
			yield return new WaitForSeconds(0.5f - (Time.time - menuLoadTime));
			yield return StartCoroutine (FocusMapToPlayer ());
			// True only on a later visit that cloned regions, so the top clouds clear over 0.5 s
			// before the player moves.
			if (sagaMap.PlayerReachedTopOfMap) {
				topRegionClouds.StartAnimateCloudsOut (0.5f, null);
				GameServices.GetAudioService().PlayEffect("cloudssuccess");
				yield return new WaitForSeconds (0.5f);
			}
			// On the first visit the player is already on its point, so this move is instant.
			yield return StartCoroutine (MovePlayerToStage (sagaMap.InitializingMap));
			playerIndicatorOnStage.SetActive (true);
			BlockScrollInteraction (false);
			sagaMap.MapInitialized ();
		}

		private IEnumerator FocusMapToPlayer(){
			// Skips the animation when the scroll already matches the target within
			// Mathf.Approximately.
			if (sagaMap.MapAlreadyFocused) {
				yield break;
			}
			float targetScrollPos = sagaMap.GetNormalizedScrollPosition ();
			float currentScrollPos = mapPartsScroll.verticalNormalizedPosition;
			float currentTime = 0;
			float scrollTime = sagaMap.GetScrollAnimationTime ();
			while (currentTime <= scrollTime) {
				// Eases from the starting position toward the target, with time as a fraction of
				// scrollTime.
				mapPartsScroll.verticalNormalizedPosition = LeanTween.easeOutSine(currentScrollPos, targetScrollPos, currentTime/scrollTime);
				currentTime += Time.deltaTime;
				yield return 1;
			}
			// The loop's last step usually stops short of 1, so this sets the exact target.
			mapPartsScroll.verticalNormalizedPosition = targetScrollPos;
		}

		private IEnumerator MovePlayerToStage(bool instantMove = false){
			RectTransform pointTransform = sagaMap.CurrentRegion.GetStagePoint (sagaMap.CurrentStageInsideRegion);
			// A player already on the point is snapped instead of tweened.
			if (Mathf.Approximately(Vector3.Distance (pointTransform.position, player.position), 0.0f)) {
				instantMove = true;
			}
			if (instantMove) {
				player.position = pointTransform.position;
				SetPlayerIndicator (pointTransform);
				yield break;
			}
			GameServices.GetAudioService().PlayEffect("magemoving");
			sagaMap.PlayerMoveTween = LeanTween.move (player.gameObject, pointTransform, 0.65f);
			// Runs on normal completion and from Update's early cancel; clearing the tween ends
			// Update's cancel check.
			sagaMap.PlayerMoveTween.setOnComplete (() => {
				player.position = pointTransform.position;
				sagaMap.PlayerMoveTween = null;
			});
			SetPlayerIndicator (pointTransform);
			// Waits the tween's full duration even if Update cancelled it early.
			yield return new WaitForSeconds (0.65f);
		}

		private void SetVisibleElements(Vector2 scrollPos){
			// The scrollPos argument is not used; visibility is read from the ScrollRect itself.
			SetPlayerNotVisibleIndicator (player.IsInsideVerticalArea (mapPartsScroll));
			for (int i = 0; i < sagaMap.RegionCount; i++) {
				sagaMap.GetRegion (i).UpdateRegionVisible (mapPartsScroll);
			}
		}

		private void SetPlayerNotVisibleIndicator(bool isPlayerVisible){
			playerIndicatorTop.SetActive (false);
			playerIndicatorBottom.SetActive (false);
			if (isPlayerVisible) {
				return;
			}
			// The player's height as a fraction of content height. For example, y 300 in 1000
			// gives 0.3; a scroll position of 0.5 is at or above it, so the bottom arrow shows.
			float playerPos = player.localPosition.y / mapPartsParent.rect.height;
			if (mapPartsScroll.verticalNormalizedPosition >= playerPos) {
				playerIndicatorBottom.SetActive (true);
			} else {
				playerIndicatorTop.SetActive (true);
			}
		}

		private void SetPlayerIndicator(Transform parent){
			playerIndicatorOnStage.transform.SetParent (parent.parent, false);
			// Places the marker as the stage point's sibling just before it, so it comes earlier
			// in UI draw order.
			playerIndicatorOnStage.transform.SetSiblingIndex (parent.GetSiblingIndex() - 1);
			playerIndicatorOnStage.transform.position = parent.position;
		}

		public static Sprite GetStageSprite(bool isStageCompleted){
			return isStageCompleted ? CompletedPointSprite : PassivePointSprite;
		}

		public static Sprite GetActiveStageSprite(){
			return ActivePointSprite;
		}

		public static GameObject LoadRegionWithIndex(int index){
			// Resources.Load returns null when no prefab exists for the index.
			return Resources.Load<GameObject> ("Prefab/MapParts/SagaMapRegion_" + (index));
		}
	}
}
