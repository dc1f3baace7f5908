/*
 * One region of the saga map: its stage points, painted completed, active or passive from the
 * player's current stage, and shown only while the region is inside the map's scroll view.
 */
using UnityEngine;
using UnityEngine.UI;
using yunCore;

namespace BrataRen.Bounzy
{
    public class SagaMapRegion : MonoBehaviour
    {
        [SerializeField] private RectTransform[] stagePoints;

        public RectTransform GetStagePoint(int index)
        {
            return stagePoints[index];
        }

        public void SetRegionDetails(int regionOrder)
        {
            int currentStage = PlayerUtils.GetCurrentStage();
            for (int i = 0; i < stagePoints.Length; i++)
            {
                int stage = regionOrder * RegionFactory.Instance.stagePerRegion + i + 1;
                stagePoints[i].GetComponent<Image>().sprite = stage == currentStage
                    ? SagaMapController.GetActiveStageSprite()
                    : SagaMapController.GetStageSprite(stage < currentStage);
            }
        }

        public void UpdateRegionVisible(ScrollRect scroll)
        {
            bool visible = GetComponent<RectTransform>().IsInsideVerticalArea(scroll);
            foreach (RectTransform stagePoint in stagePoints)
            {
                stagePoint.gameObject.SetActive(visible);
            }
        }
    }
}
