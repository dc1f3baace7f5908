/*
 * Input component holding the Lean finger behind a finger-up event.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class FingerUpComponent : IComponent
    {
        public Lean.LeanFinger finger;
    }
}
