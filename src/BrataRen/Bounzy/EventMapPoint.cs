/*
 * Draws one stage marker on the live-event map. SetPoint picks a gold or diamond chest sprite,
 * chosen by whether the stage is passed, and SetHatReward swaps in the event hat and adds a light
 * effect once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class EventMapPoint : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI stageText;

        private bool hatRewardAlreadySet;

        public void SetPoint(LiveEventStageDetail detail)
        {
            // A stage is passed when stageNo is at or below the current stage index, so stageNo 3
            // with index 3 counts as passed.
            var passed = detail.stageNo <= LiveEventUtils.GetStageIndex();

            var pointImage = GetComponent<Image>();

            if (detail.rewardType == "diamond")
            {
                pointImage.sprite = EventMapController.GetDiamondChestSprite(passed);
            }
            else if (detail.rewardType == "gold")
            {
                pointImage.sprite = EventMapController.GetGoldChestSprite(passed);
            }
            
            pointImage.SetNativeSize();

            // stage number text
            stageText.text = detail.stageNo.ToString();
        }


        public void SetHatReward()
        {
            var pointImage = GetComponent<Image>();
            pointImage.sprite = LiveEventUtils.GetActiveEventRewardHatData().hatImage;
            pointImage.SetNativeSize();

            // The sprite is set on every call but the lights only on the first, so repeated
            // refreshes don't stack them.
            if (hatRewardAlreadySet) return;
            hatRewardAlreadySet = true;

            var lightEffectPrefab = Resources.Load<GameObject>("Prefab/HatRewardLights");
            var lightTransform = Instantiate(lightEffectPrefab).transform;
            lightTransform.SetParent(transform.parent, false);
            lightTransform.SetSiblingIndex(0);
            lightTransform.localPosition = new Vector3(0, 0, 0);
            lightTransform.localScale = Vector3.one * 0.7f;
        }
    }
}
