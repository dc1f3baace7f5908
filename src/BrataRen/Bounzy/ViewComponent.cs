/*
 * Entity's view controller, stored by AddViewSystem after linking the object.
 */
using Entitas;

namespace BrataRen.Bounzy
{
    [Game]
    public class ViewComponent : IComponent
    {
        public IViewController controller;
    }
}
