/*
 * Single common-context request for the mage: target position, move duration, facing and an
 * optional completion callback.
 */
using System;
using Entitas;
using Entitas.CodeGenerator;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [Common, SingleEntity]
    public class MagePositionComponent : IComponent
    {
        public Vector3 position;
        public float duration;
        public bool faceUp;
        public Action onComplete;
    }
}
