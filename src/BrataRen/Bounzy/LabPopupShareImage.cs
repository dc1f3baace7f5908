/*
 * Fills the lab share popup: it hides every unit slot, shows one slot per frontline and backside
 * unit, and writes the total army damage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BrataRen.Bounzy
{
    public class LabPopupShareImage : ShareImage
    {

        public List<Image> frontlineUnits;
        public List<Image> backsideUnits;
        public TextMeshProUGUI totalDamage;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // All slots are hidden first, so that slots left from an earlier Setup vanish when
            // there are now fewer units.
            for (int i = 0; i < frontlineUnits.Count; i++)
            {
                frontlineUnits[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < backsideUnits.Count; i++)
            {
                backsideUnits[i].gameObject.SetActive(false);
            }

            List<UnitData> frontline = UnitUtils.GetUnits(UnitType.Frontline);
            List<UnitData> backside = UnitUtils.GetUnits(UnitType.Backside);
            // Each unit list must be no longer than its slot list, or indexing the slots throws.
            for (int i = 0; i < frontline.Count; i++)
            {
                frontlineUnits[i].gameObject.SetActive(true);
                // Every visible slot uses the power level of its own unit in the list, so each
                // frontline slot shows its unit's visual.
                frontlineUnits[i].sprite = UnitVisualFactory.Instance.GetUnitVisual(frontline[i].powerLevel).visual;
            }

            for (int i = 0; i < backside.Count; i++)
            {
                backsideUnits[i].gameObject.SetActive(true);
                // Every backside slot likewise takes its visual from backside[i].
                backsideUnits[i].sprite = UnitVisualFactory.Instance.GetUnitVisual(backside[i].powerLevel).visual;
            }

            if (totalDamage != null)
            {
                totalDamage.text = PlayerUtils.GetTotalArmyDamage().ToString();
            }
        }
    }
}
