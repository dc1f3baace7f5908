/*
 * Turns a base value, a level and a list of modifiers into an integer stat, and maps stages to
 * bands and stage values to chest coins. Calculate walks the modifiers in array order, lets
 * GetModifierFunc choose a multiplying or adding step for each span, and rounds to int after every
 * span.
 */
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class CalcUtils
    {
        /// <summary>
        /// Level 1 returns baseValue because the first span is applied one time fewer. Level 0 or
        /// less skips the loop, and an empty array throws. Example: base 10, add 5 from level 1,
        /// multiply by 2 from level 4, at level 6: the first three levels give 10+5*2 = 20, then
        /// the last three give 20*2^3 = 160.
        /// </summary>
        public static int Calculate(int baseValue, Modifier[] modifiers, int level)
        {
            int output = baseValue;

            int remainingLevels = level;
            int remainingLevelsPerModifier = level;

            int modifierIndex = 0;
            Modifier modifier = modifiers[modifierIndex];
            while (remainingLevels > 0)
            {
                Modifier nextModifier = modifier; // Looks forward instead of heavy instantiation
                if (modifiers.Length > (modifierIndex + 1))
                {
                    Modifier lookForwardModifier = modifiers[modifierIndex + 1];
                    // The gap to the next fromLevel is this modifier's span, taken only if at
                    // least that many levels remain; otherwise every remaining level stays with
                    // this modifier.
                    int levels = lookForwardModifier.fromLevel - modifier.fromLevel;
                    if (remainingLevels >= levels)
                    {
                        nextModifier = lookForwardModifier;
                        remainingLevelsPerModifier = nextModifier.fromLevel - modifier.fromLevel;
                    }
                }

                Func<int, float, int, int> func = GetModifierFunc(modifier.action);
                output = func.Invoke(output, modifier.value, remainingLevelsPerModifier - (modifierIndex == 0 ? 1 : 0));
                remainingLevels -= remainingLevelsPerModifier;
                remainingLevelsPerModifier = remainingLevels;

                if (modifier.fromLevel != nextModifier.fromLevel)
                {
                    modifier = nextModifier;
                    modifierIndex++;
                }
            }

            return output;
        }

        private static Func<int, float, int, int> GetModifierFunc(string action)
        {
            if (action.Equals("multiply")) return ExponentialModifier;
            else return LinearModifier;
        }

        private static int ExponentialModifier(int initial, float multiplier, int times)
        {
            return Mathf.RoundToInt(initial * Mathf.Pow(multiplier, times));
        }

        private static int LinearModifier(int initial, float constant, int times)
        {
            return Mathf.RoundToInt(initial + (constant * times));
        }

        public static int CalculateTP(int stage)
        {
            // first: 0 - 19
            // second: 20 - 59
            // third: 60 - 119
            // fourth: 120 - 199
            int i = 0;
            int min = 0;
            int max = 0;

            // The first pass always repeats because max is still 0. After that the bands widen by
            // 20: [0,20) returns 1, [20,60) returns 2 and [60,120) returns 3, so stage 45 returns
            // 2.
            do
            {
                min = max;
                max += (i * 20);
                i++;
            } while (stage < min || stage >= max);
            return i - 1;
        }

        public static int GetGiftChestCoin(int value)
        {
            return Mathf.CeilToInt(value * 3.2f) + 220;
        }
    }
}
