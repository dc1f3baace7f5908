/*
 * Holds the stage where a chest was earned and its gold and diamond amounts, with a ToString that
 * prints all three on one line.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
  public struct ChestData {

    public int earnedStage;
    public int softCurrency;
    public int hardCurrency;

    public override string ToString()
    {
      return "stage: "+earnedStage+
        ", gold: "+softCurrency+
        ", diamonds: "+hardCurrency;
    }
  }
}
