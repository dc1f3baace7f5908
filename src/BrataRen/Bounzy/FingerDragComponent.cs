/*
 * Input component holding the Lean finger behind a finger-drag event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerDragComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
