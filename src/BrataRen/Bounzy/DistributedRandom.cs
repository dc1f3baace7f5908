/*
 * Picks a 1-based slot at random, weighting each slot by its entry in ratios, which are read as
 * chances out of 100.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class DistributedRandom
    {
        public int[] ratios;
        public int min, max;

        public DistributedRandom(int[] ratios)
        {
            this.ratios = ratios;
            min = 0;
            max = 1;
            for (int i = 0; i < this.ratios.Length; i++)
            {
                if (min == 0 && this.ratios[i] != 0)
                {
                    min = i + 1;
                }

                if (this.ratios[i] != 0)
                {
                    max = i + 1;
                }
            }
            if (min == 0)
            {
                min = 1;
            }
        }

        /// <summary>
        /// Returns random index
        /// </summary>
        /// <returns>random value.</returns>
        public int GetRandom()
        {
            // rnd runs from 0 to 99, and each ratio is subtracted from it in turn. With ratios
            // {50, 30, 20}, rnd 60 becomes 10 and then -20, so 2 is returned. If the ratios sum
            // below 100 and rnd is never used up, min is returned.
            int rnd = Random.Range(0, 100);
            for (int i = 0; i < ratios.Length; i++)
            {
                rnd -= ratios[i];
                if (rnd < 0)
                {
                    return i + 1;
                }
            }
            return min;
        }

    }
}
