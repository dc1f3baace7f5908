/*
 * Flag component with no fields; adding it to an input entity makes InputDestroySystem destroy
 * that entity.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Input]
    public class InputDestroyComponent : IComponent
    {
    }
}
