/*
 * Reset intervals for averages, from 1 for Always to Int32.MaxValue for Never.
 */
using System;
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {
    public enum AvgResetInterval {
        Always = 1,
        VeryFast = 30,
        Fast = 60,
        Normal = 120,
        Slow = 300,
        Never = Int32.MaxValue
    }
}
