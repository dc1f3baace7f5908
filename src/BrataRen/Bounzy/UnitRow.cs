/*
 * Row whose Buy, Sell and Upgrade methods raise static events carrying the unit id read from its
 * binding path.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
public class UnitRow : MonoBehaviour
{

    [SerializeField]
    ListItemComponentBinding binding;

   /// <summary>
   /// Starting with empty delegates lets Invoke run with no subscribers.
   /// </summary>
   public static event UnitHandler OnBuy = delegate { };
   public static event UnitHandler OnSell = delegate { };
   public static event UnitHandler OnUpgrade = delegate { };

    public delegate void UnitHandler(string unitId);

    string unitId
    {
        get
        {
            // The id is the second dot-separated segment: "a.b.c" gives "b"; a path without a dot
            // throws IndexOutOfRangeException.
            return binding.path.Split('.')[1];
        }
    }

    public void Buy()
    {
        OnBuy.Invoke(unitId);
    }

    public void Sell()
    {
        // Selling is ignored while the tutorial controller is running.
        if (MainMenu.tutorialController != null && MainMenu.tutorialController.isRunning)
            return;

        OnSell.Invoke(unitId);
    }

    public void Upgrade()
    {
        OnUpgrade.Invoke(unitId);
    }
}
}
