/*
 * Builds the markers of one map region. Awake instantiates a RegionStagePoint prefab under each
 * assigned anchor, then UpdateStagePointsCompleted gives each marker its stage detail by position
 * and turns the hat-reward stage's marker into the hat.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class EventMapRegion : MonoBehaviour
    {
        [SerializeField] private RectTransform[] stagePoints;

        private EventMapPoint[] stagePointScripts;


        private void Awake()
        {
            // The array is sized to the anchors so marker i pairs with anchor i, and
            // InitRegionPoints must fill it before the update runs.
            stagePointScripts = new EventMapPoint[stagePoints.Length];
            InitRegionPoints();
            UpdateStagePointsCompleted();
        }



        // Init stage bullets
        private void InitRegionPoints()
        {
            for (var i = 0; i < stagePoints.Length; i++)
            {
                stagePoints[i].gameObject.SetActive(true);
                var obj = Instantiate(Resources.Load<GameObject>("Prefab/EventMapParts/RegionStagePoint")).GetComponent<RectTransform>();
                obj.SetParent(stagePoints[i], false);
                obj.localScale = Vector3.one;
                obj.gameObject.SetActive(true);

                stagePointScripts[i] = obj.GetComponent<EventMapPoint>();
            }
        }


        public void UpdateStagePointsCompleted()
        {
            var hatRewardDetail = LiveEventUtils.GetRewardHatDetail();

            // rewardStage is 1-based while i is 0-based, so rewardStage 5 marks index 4; with no
            // hat detail, -1 matches no index.
            var hatStageIndex =
                hatRewardDetail != null
                    ? hatRewardDetail.rewardStage - 1
                    : -1;

            for (var i = 0; i < stagePointScripts.Length; i++)
            {
                stagePointScripts[i].SetPoint(LiveEventUtils.GetStageDetail(i));

                if (i == hatStageIndex)
                    stagePointScripts[i].GetComponent<EventMapPoint>().SetHatReward();
            }
        }



        public RectTransform GetStagePoint(int index)
        {
            return stagePoints[index];
        }
    }
}
