/*
 * Input component holding the Lean finger behind a finger-down event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerDownComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
