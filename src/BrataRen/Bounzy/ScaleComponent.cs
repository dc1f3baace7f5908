/*
 * Local scale that AddViewSystem applies to the entity's view object.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Game]
    public class ScaleComponent : IComponent
    {
        public Vector3 value;
    }
}
