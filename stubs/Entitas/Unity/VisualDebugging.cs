// Part of the Entitas library's replacement, written from the game's callers: Entitas.Unity.VisualDebugging's PoolObserver and DebugSystems (editor inspection helpers).
using UnityEngine;

namespace Entitas.Unity.VisualDebugging {

    /// <summary>Names a scene object after a pool and its entity count.</summary>
    public class PoolObserver {

        public Pool pool { get { return _pool; } }
        public GameObject entitiesContainer { get { return _entitiesContainer; } }

        readonly Pool _pool;
        GameObject _entitiesContainer;

        public PoolObserver(Pool pool) {
            _pool = pool;
            _entitiesContainer = new GameObject();
            _entitiesContainer.name = ToString();
        }

        public void Deactivate() {
            _entitiesContainer = null;
        }

        public override string ToString() {
            return _pool.metaData.poolName + " (" + _pool.count + " entities)";
        }
    }

    /// <summary>Systems that the editor can inspect; here they simply run.</summary>
    public class DebugSystems : Systems {

        public readonly string name;

        public DebugSystems(string name) {
            this.name = name;
        }
    }
}
