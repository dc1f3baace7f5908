/*
 * Contracts for Entitas systems by phase: initialize, execute, cleanup and tear down. Reactive
 * systems receive the changed entities as a list, chosen by one trigger, several triggers or an
 * entity collector. Separate interfaces let a system require or exclude components, receive one
 * pool or all pools, and switch an entity index on and off. GroupEventType, stored in a byte, says
 * whether a group reacts to entities being added, removed or both.
 */
using System.Collections.Generic;

namespace Entitas {
    public interface ICleanupSystem : ISystem {
        void Cleanup();
    }

    public interface IEnsureComponents {
        IMatcher ensureComponents { get; }
    }

    public interface IEntityCollectorSystem : IReactiveExecuteSystem, ISystem {
        EntityCollector entityCollector { get; }
    }

    public interface IEntityIndex {
        void Activate();
        void Deactivate();
    }

    public interface IExcludeComponents {
        IMatcher excludeComponents { get; }
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IMultiReactiveSystem : IReactiveExecuteSystem, ISystem {
        TriggerOnEvent[] triggers { get; }
    }

    public interface IReactiveExecuteSystem : ISystem {
        void Execute(List<Entity> entities);
    }

    public interface IReactiveSystem : IReactiveExecuteSystem, ISystem {
        TriggerOnEvent trigger { get; }
    }

    public interface ISetPool {
        void SetPool(Pool pool);
    }

    public interface ISetPools {
        void SetPools(Pools pools);
    }

    public interface ITearDownSystem : ISystem {
        void TearDown();
    }

    public enum GroupEventType : byte {
        OnEntityAdded,
        OnEntityRemoved,
        OnEntityAddedOrRemoved
    }
}
