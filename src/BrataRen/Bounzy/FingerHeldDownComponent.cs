/*
 * Input component holding the Lean finger behind a finger-held-down event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerHeldDownComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
