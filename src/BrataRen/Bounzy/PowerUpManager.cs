/*
 * Parent of the in-game power-up rows: closes their tooltips, animated or at once.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class PowerUpManager : MonoBehaviour
    {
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
