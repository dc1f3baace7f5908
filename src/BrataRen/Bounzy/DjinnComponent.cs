using Entitas;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Entities having this component are Djinn.
    /// </summary>
    [Game]
    public class DjinnComponent : IComponent
    {
    }
}
