/*
 * Long-valued counterpart of the CalcUtils modifier calculation: the same span walk over the
 * modifiers, with adding or multiplying steps, but results are held in long and intermediate math
 * is done in double so larger values keep their precision.
 */
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{

    public static class CalclUtils
    {
        /// <summary>
        /// Uses the same span rules as CalcUtils.Calculate: level 1 returns baseValue, later levels
        /// consume modifier spans in array order, and any levels past the last fromLevel are
        /// applied by the last modifier.
        /// </summary>
        public static long Calculate(long baseValue, Modifier[] modifiers, int level)
        {
            long output = baseValue;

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
                    int levels = lookForwardModifier.fromLevel - modifier.fromLevel;
                    if (remainingLevels >= levels)
                    {
                        nextModifier = lookForwardModifier;
                        remainingLevelsPerModifier = nextModifier.fromLevel - modifier.fromLevel;
                    }
                }

                Func<long, float, int, long> func = GetModifierFunc(modifier.action);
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

        private static Func<long, float, int, long> GetModifierFunc(string action)
        {
            // Any action other than exactly "multiply" (case-sensitive) falls back to the adding
            // step, and a null action throws.
            if (action.Equals("multiply")) return ExponentialModifier;
            else return LinearModifier;
        }

        private static long ExponentialModifier(long initial, float multiplier, int times)
        {
            return (long)Math.Round(initial * Math.Pow(multiplier, times));
        }

        private static long LinearModifier(long initial, float constant, int times)
        {
            // The float constant is widened to double before multiplying, so the step is computed
            // in double rather than float.
            return (long)Math.Round(initial + ((double)constant * times));
        }
    }
}
