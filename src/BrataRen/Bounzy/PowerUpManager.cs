/*
 * Parent of the in-game power-up rows: closes their tooltips, animated or at once, and while enabled shuts or opens
 * their buttons as UiUtils asks (a row's buttons open only while the stage has uses of its power-up left).
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class PowerUpManager : MonoBehaviour
    {
        void OnEnable()
        {
            UiUtils.OnDisablePowerUpButtons += DisableButtons;
            UiUtils.OnEnablePowerUpButtons += EnableButtons;
        }

        void OnDisable()
        {
            UiUtils.OnDisablePowerUpButtons -= DisableButtons;
            UiUtils.OnEnablePowerUpButtons -= EnableButtons;
        }

        void DisableButtons()
        {
            foreach (OptimizedPowerUpRow row in GetComponentsInChildren<OptimizedPowerUpRow>(true))
            {
                row.buy.interactable = row.WatchRewardedButton.interactable = false;
            }
        }

        void EnableButtons()
        {
            foreach (OptimizedPowerUpRow row in GetComponentsInChildren<OptimizedPowerUpRow>(true))
            {
                row.buy.interactable = row.WatchRewardedButton.interactable = row.powerUpIdInt == 0 ? StageUtils.CanCastMeteorStrike() : StageUtils.CanCastLightningStrike();
            }
        }

        public void CloseTooltips()
        {
            foreach (OptimizedPowerUpRow row in GetComponentsInChildren<OptimizedPowerUpRow>(true))
            {
                row.CloseToolTip();
            }
        }

        public void ForceCloseToolTips()
        {
            foreach (OptimizedPowerUpRow row in GetComponentsInChildren<OptimizedPowerUpRow>(true))
            {
                row.CloseToolTip(0f);
            }
        }
    }
}
