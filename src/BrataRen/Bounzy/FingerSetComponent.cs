/*
 * Input component holding the Lean finger behind a finger-set event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerSetComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
