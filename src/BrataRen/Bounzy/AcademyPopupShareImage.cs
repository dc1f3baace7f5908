/*
 * Fills the academy share popup with a damage number and an icon sprite loaded from Resources,
 * both read from the data dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BrataRen.Bounzy
{
    public class AcademyPopupShareImage : ShareImage
    {

        public Image spell;
        public TextMeshProUGUI totalAttackPower;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // Both keys must be present, and damage must be boxed as an int; otherwise the lookup
            // or the cast throws.
            string icon = (string)data["icon"];
            int damage = (int)data["damage"];

            if (totalAttackPower != null)
            {
                totalAttackPower.text = damage.ToString();
            }

            if (spell != null)
            {
                spell.sprite = Resources.Load<Sprite>(icon);
            }
        }
    }

    
}
