// Part of the Entitas library's replacement, written from the game's callers: the Entitas EntitasCache, the RemoveComponentSuffix extension and the Entitas exception types.
using System;
using System.Collections.Generic;

namespace Entitas {

    /// <summary>
    /// Reusable temporary lists, so rebuilding an entity's caches allocates little. One set per
    /// thread, so pools used on different threads (parallel tests) do not share them.
    /// </summary>
    public static class EntitasCache {

        [ThreadStatic] static Stack<List<IComponent>> _componentLists;
        [ThreadStatic] static Stack<List<int>> _intLists;

        public static List<IComponent> GetIComponentList() {
            return _componentLists != null && _componentLists.Count > 0 ? _componentLists.Pop() : new List<IComponent>();
        }

        public static void PushIComponentList(List<IComponent> list) {
            list.Clear();
            (_componentLists ?? (_componentLists = new Stack<List<IComponent>>())).Push(list);
        }

        public static List<int> GetIntList() {
            return _intLists != null && _intLists.Count > 0 ? _intLists.Pop() : new List<int>();
        }

        public static void PushIntList(List<int> list) {
            list.Clear();
            (_intLists ?? (_intLists = new Stack<List<int>>())).Push(list);
        }
    }

    public static class EntitasStringExtension {

        const string COMPONENT_SUFFIX = "Component";

        /// <summary>"HealthComponent" gives "Health"; other names are returned unchanged.</summary>
        public static string RemoveComponentSuffix(this string type) {
            return type.EndsWith(COMPONENT_SUFFIX, StringComparison.Ordinal)
                ? type.Substring(0, type.Length - COMPONENT_SUFFIX.Length)
                : type;
        }
    }

    public class EntitasException : Exception {
        public EntitasException(string message, string hint) : base(hint != null ? message + "\n" + hint : message) {
        }
    }

    public class EntityIsNotEnabledException : EntitasException {
        public EntityIsNotEnabledException(string message) : base(message, "The entity was destroyed.") {
        }
    }

    public class EntityAlreadyHasComponentException : EntitasException {
        public EntityAlreadyHasComponentException(int index, string message, string hint) :
            base(message + "\nEntity already has a component at index " + index + "!", hint) {
        }
    }

    public class EntityDoesNotHaveComponentException : EntitasException {
        public EntityDoesNotHaveComponentException(int index, string message, string hint) :
            base(message + "\nEntity does not have a component at index " + index + "!", hint) {
        }
    }

    public class EntityIsAlreadyRetainedByOwnerException : EntitasException {
        public EntityIsAlreadyRetainedByOwnerException(Entity entity, object owner) :
            base("'" + owner + "' cannot retain " + entity + "!\nEntity is already retained by this object!",
                "The entity must be released by this object first.") {
        }
    }

    public class EntityIsNotRetainedByOwnerException : EntitasException {
        public EntityIsNotRetainedByOwnerException(Entity entity, object owner) :
            base("'" + owner + "' cannot release " + entity + "!\nEntity is not retained by this object!",
                "An entity can only be released from objects that retain it.") {
        }
    }

    public class PoolDoesNotContainEntityException : EntitasException {
        public PoolDoesNotContainEntityException(string message, string hint) : base(message + "\nPool does not contain entity!", hint) {
        }
    }

    public class GroupSingleEntityException : EntitasException {
        public GroupSingleEntityException(Group group) :
            base("Cannot get the single entity from " + group + "!\nGroup contains " + group.count + " entities.", null) {
        }
    }

    public class SingleEntityException : EntitasException {
        public SingleEntityException(IMatcher matcher) :
            base("Cannot add a second single entity for " + matcher + "!", "Use pool.Replace...() instead.") {
        }
    }
}
