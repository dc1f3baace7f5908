using UnityEngine;

/// <summary>
/// Binding to pass HeroUnitData to a HeroUnitUpgradeButton.
/// </summary>
public class HeroUnitUpgradeBinding : ComponentBinding<BrataRen.Bounzy.HeroUnitUpgradeButton, BrataRen.Bounzy.HeroUnitData>
{
	protected override void OnValueChanged(BrataRen.Bounzy.HeroUnitData value)
	{
        component.heroUnitData = value;
    }
}
