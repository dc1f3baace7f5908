/*
 * MonoBehaviour that holds the DebugSystems instance passed to Init and exposes it read-only
 * through systems.
 */
using UnityEngine;

namespace Entitas.Unity.VisualDebugging
{
    public class DebugSystemsBehaviour : MonoBehaviour {

        DebugSystems _systems;

        public DebugSystems systems { get { return _systems; } }

        public void Init(DebugSystems systems) {
            _systems = systems;
        }
    }
}
