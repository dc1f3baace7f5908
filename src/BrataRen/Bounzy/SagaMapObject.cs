/*
 * Keeps the saga map's model: the region components in creation order, the player's saved stage
 * split into region and stage-in-region, and flags for first initialization and whether this visit
 * cloned regions. CloneRegionsIfNeeded must run first on each visit, because it refreshes
 * playerSavedStage, on which CurrentRegion, CurrentStageInsideRegion and the clone count depend.
 * Region prefab indices come from RegionFactory. The owning SagaMapController loads and parents
 * the prefabs, and supplies the player and content measurements used for scrolling.
 */
using yunCore;
using System.Collections.Generic;

namespace BrataRen.Bounzy {
    public class SagaMapObject {
        /// <summary>
        /// Counts regions created and is passed to RegionFactory; it rises in step with
        /// mapRegions.Count.
        /// </summary>
        private int lastRegion;
        /// <summary>
        /// Zero-based stage: the current stage from PlayerUtils minus one.
        /// </summary>
        private int playerSavedStage;
        private readonly float regionHeight;
        private List<SagaMapRegion> mapRegions = new List<SagaMapRegion> ();
        /// <summary>
        /// Set and cleared by the controller while the player marker moves.
        /// </summary>
        private LTDescr playerMoveTween;

        private bool newRegionsCloned;
        /// <summary>
        /// True from construction until MapInitialized; it makes the first placement and scroll
        /// instant.
        /// </summary>
        private bool initializingMap;
        private readonly SagaMapController controller;



        public SagaMapObject (SagaMapController controller, float regionHeight) {
            initializingMap = true;
            this.regionHeight = regionHeight;
            this.controller = controller;
        }

        public LTDescr PlayerMoveTween {
            get {
                return playerMoveTween;
            }
            set {
                playerMoveTween = value;
            }
        }

        int PlayerRegionIndex {
            get {
                // For example, with 10 stages per region, saved stage 23 lies in region 2.
                return UnityEngine.Mathf.FloorToInt (playerSavedStage / RegionFactory.Instance.stagePerRegion);
            }
        }

        public int CurrentStageInsideRegion {
            get {
                // With 10 stages per region, saved stage 23 is stage 3 inside its region.
                return playerSavedStage % RegionFactory.Instance.stagePerRegion;
            }
        }

        public SagaMapRegion CurrentRegion {
            get {
                // Valid only once CloneRegionsIfNeeded has made the list reach the player's
                // region.
                return mapRegions [PlayerRegionIndex];
            }
        }

        public int RegionCount {
            get {
                return mapRegions.Count;
            }
        }

        public bool InitializingMap {
            get {
                return initializingMap;
            }
        }

        public bool NewRegionsCloned {
            get {
                return newRegionsCloned;
            }
        }

        public bool MapAlreadyFocused {
            get {
                return UnityEngine.Mathf.Approximately (GetNormalizedScrollPosition (), controller.VerticalNormalizedPos);
            }
        }

        /// <summary>
        /// True only on a later visit where regions were cloned.
        /// </summary>
        public bool PlayerReachedTopOfMap {
            get {
                return newRegionsCloned && !initializingMap;
            }
        }

        public void MapInitialized () {
            if (initializingMap) {
                initializingMap = false;
            }
        }

        public SagaMapRegion GetRegion (int index) {
            return mapRegions [index];
        }

        public float GetNormalizedScrollPosition () {
            float playerYPosition = controller.PlayerYPos;
            // A player within the bottom half-region scrolls to 0. Otherwise y is divided by
            // content height minus one region height. For example, with regionHeight 400, y 1200
            // and content 3000, the result is 1200/2600 ≈ 0.46, then clamped to 0..1.
            if (playerYPosition <= regionHeight * 0.5f) {
                playerYPosition = 0;
            } else {
                playerYPosition /= controller.MapPartsHeight - regionHeight;
            }
            return UnityEngine.Mathf.Clamp01 (playerYPosition);
        }

        public float GetScrollAnimationTime () {
            if (InitializingMap) {
                return 0.0f;
            }
            // With fewer than three regions this is zero or negative, and the clamp below yields 1
            // s.
            int totalTime = mapRegions.Count - 3; // remove first regions, first region always empty.
            float targetPos = GetNormalizedScrollPosition ();
            float currentPos = controller.VerticalNormalizedPos;

            // Scroll distance times region count minus three, clamped to 1–2.5 s. With 8 regions
            // and a distance of 0.3, this gives 0.3 × 5 = 1.5 s.
            float animationTime = UnityEngine.Mathf.Abs (targetPos - currentPos) * totalTime;
            animationTime = UnityEngine.Mathf.Clamp (animationTime, 1.0f, 2.5f);
            return animationTime;
        }

        public void CloneRegionsIfNeeded () {
            // Refreshed first because GetRegionCloneNeeded reads PlayerRegionIndex.
            playerSavedStage = PlayerUtils.GetCurrentStage () - 1;
            int regionCloneNeeded = GetRegionCloneNeeded ();
            CloneNewRegions (regionCloneNeeded);
            newRegionsCloned = regionCloneNeeded > 0;
        }

        void CloneNewRegions (int count) {
            // When any regions are needed, one more is added; zero or negative counts add none.
            if (count > 0) {// add new zero region for show top transition
                count++;
            }
            for (int i = 0; i < count; i++) {
                int regionIndex = RegionFactory.Instance.GetRegionForIndex (lastRegion);
                UnityEngine.GameObject region = SagaMapController.LoadRegionWithIndex (regionIndex);
                region = controller.AddNewSagaPart (region);
                SagaMapRegion mapRegion = region.GetComponent<SagaMapRegion> ();
                // Each region's detail index equals its position in mapRegions.
                mapRegion.SetRegionDetails (mapRegions.Count);
                mapRegions.Add (mapRegion);
                lastRegion++;
            }
        }

        int GetRegionCloneNeeded () {
            int needed = PlayerRegionIndex;
            // Rounds the region down to even and adds 2, then subtracts the regions already
            // present. Player region 3 with no regions needs 4 (5 after CloneNewRegions adds one).
            // Region 5 with 5 regions needs 6 − 5 = 1 (2 after the extra).
            needed = needed - needed % 2 + 2;
            needed -= mapRegions.Count;
            return needed;
        }
    }
}
