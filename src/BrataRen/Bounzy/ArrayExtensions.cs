/*
 * Adds Contains for arrays through Array.IndexOf with default equality; a null array throws.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class ArrayExtensions
    {
        public static bool Contains<T>(this T[] array, T val)
        {
            return System.Array.IndexOf<T>(array, val) >= 0;
        }
    }
}
