/*
 * Queued tutorial trigger id, which TutorialSystem delivers when input is awaited.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class TutorialComponent : IComponent
    {
        public string id;
    }
}
