/*
 * Single-entity flag, read as enableFastForward, cleared when a stage ends.
 */
using Entitas;
using Entitas.CodeGenerator;

namespace BrataRen.Bounzy
{
    [Game]
    [SingleEntity]
    [CustomPrefix("enable")]
    public class FastForwardComponent : IComponent
    {

    }
}
