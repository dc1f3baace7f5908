/*
 * Prefab name; adding it makes AddViewSystem fetch a pooled view.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class PrefabComponent : IComponent
    {
        public string name;
    }
}
