/*
 * Turns buy, sell and upgrade clicks from unit rows into analytics UI events, throttled so rapid
 * repeats are logged once.
 */
using BrataRen.Framework.Services;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
public class ArmyManager : MonoBehaviour
{
	
    private float lastClick = 0;

    private void Awake()
    {
        // UnitRow's events are static, so OnDestroy must remove these handlers or they stay
        // attached after this object is gone.
        UnitRow.OnBuy += OnBuy;
        UnitRow.OnSell += OnSell;
        UnitRow.OnUpgrade += OnUpgrade;
    }

    private void OnDestroy()
    {
        UnitRow.OnBuy -= OnBuy;
        UnitRow.OnSell -= OnSell;
        UnitRow.OnUpgrade -= OnUpgrade;
    }

    private void OnBuy(string unitId)
    {
            // lastClick is shared by all three handlers, so any event within 0.1 s of the last
            // logged one is skipped, e.g. a sell at 5.05 s after a buy at 5.0 s.
            if (lastClick <= Time.time - 0.1f)
            {
            lastClick = Time.time;
            AnalyticsUtils.SendUIEvent("buy", "barracks_menu");
        }
    }

    private void OnSell(string unitId)
    {
            if (lastClick <= Time.time - 0.1f)
            {
            lastClick = Time.time;
            AnalyticsUtils.SendUIEvent("sell", "barracks_menu");
        }
    }

    private void OnUpgrade(string unitId)
    {
            if (lastClick <= Time.time - 0.1f)
            {
            lastClick = Time.time;
            AnalyticsUtils.SendUIEvent("upgrade", "forge_menu");
        }
    }
}
}
