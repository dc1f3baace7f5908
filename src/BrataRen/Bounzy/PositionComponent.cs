/*
 * Game component holding an entity's world position vector.
 */
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Game]
    public class PositionComponent : IComponent
    {
        public Vector3 value;
    }
}
