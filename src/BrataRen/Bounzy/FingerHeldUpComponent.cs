/*
 * Input component holding the Lean finger behind a finger-held-up event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerHeldUpComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
