/*
 * Input component holding the Lean finger behind a finger-swipe event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerSwipeComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
