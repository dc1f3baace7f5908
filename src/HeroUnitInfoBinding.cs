using UnityEngine;

/// <summary>
/// Binding to pass HeroUnitData to a HeroUnitInfoButton.
/// </summary>
public class HeroUnitInfoBinding : ComponentBinding<BrataRen.Bounzy.HeroUnitInfoButton, BrataRen.Bounzy.HeroUnitData>
{
	protected override void OnValueChanged(BrataRen.Bounzy.HeroUnitData value)
	{
        component.heroUnitData = value;
    }
}
