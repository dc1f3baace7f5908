/*
 * Stores at most totalComponents components, one array slot per index, and raises add, replace,
 * remove and release events so outside listeners can follow every change. Every change goes
 * through AddComponent or the private replaceComponent. These clear the cached component array,
 * index array and string, then notify handlers. Removed or replaced instances are pushed onto a
 * per-index stack in the shared pools array, so CreateComponent can hand them out again. Retain
 * and Release track owning objects in a set and signal when none remain. The typed members further
 * down wrap the index-based calls with fixed slot numbers: data components get pooled instances,
 * and each flag reuses one shared static instance.
 */
using Entitas.Serialization.Blueprints;
using System;
using System.Collections.Generic;
using System.Text;

namespace Entitas {

    /// <summary>
    /// Holds one component reference per index, and a null slot means the component is absent, so
    /// HasComponent and every query reduce to null checks on _components. An entity starts enabled
    /// and becomes read-only only through destroy; after that, add, remove and replace throw
    /// EntityIsNotEnabledException.
    /// </summary>
    public class Entity {

        #region Events

        /// <summary>
        /// Signature shared by the added and removed events: index is the slot that changed, and
        /// component is the instance that arrived or, on removal, the instance that left.
        /// </summary>
        public delegate void EntityChanged(Entity entity, int index, IComponent component);
        /// <summary>
        /// Both instances are passed, and they can be the same object when ReplaceComponent
        /// receives the instance that is already stored.
        /// </summary>
        public delegate void ComponentReplaced(Entity entity, int index, IComponent previousComponent, IComponent newComponent);
        public delegate void EntityReleased(Entity entity);

        /// <summary>
        /// Raised after the slot is written and the caches are cleared, so handlers already see the
        /// new state through HasComponent and GetComponents.
        /// </summary>
        public event EntityChanged OnComponentAdded;
        /// <summary>
        /// Raised after the slot has been set to null, but before the old instance is pushed onto
        /// its pool stack.
        /// </summary>
        public event EntityChanged OnComponentRemoved;
        /// <summary>
        /// Raised when an occupied slot receives a non-null value, including the same instance
        /// again. In that same-instance case the pool and caches are left untouched.
        /// </summary>
        public event ComponentReplaced OnComponentReplaced;
        /// <summary>
        /// Raised only when the last owner is released. destroy leaves this handler attached; only
        /// removeAllOnEntityReleasedHandlers clears it.
        /// </summary>
        public event EntityReleased OnEntityReleased;

        #endregion

        /// <summary>
        /// Internal, so it is assigned from outside this class; the constructor leaves it at zero.
        /// It appears in ToString and therefore in every exception message.
        /// </summary>
        internal int _creationIndex;
        /// <summary>
        /// Gates AddComponent, RemoveComponent and ReplaceComponent. destroy sets it to false, and
        /// nothing in this class sets it back to true.
        /// </summary>
        internal bool _isEnabled = true;

        public int totalComponents { get { return _totalComponents; } }
        public int creationIndex { get { return _creationIndex; } }
        public bool isEnabled { get { return _isEnabled; } }
        /// <summary>
        /// Returns the array passed to the constructor by reference, so entities built with the
        /// same array share their per-index stacks.
        /// </summary>
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public PoolMetaData poolMetaData { get { return _poolMetaData; } }

        /// <summary>
        /// Length of _components. Every index argument must lie in 0 to totalComponents minus 1,
        /// otherwise the array access throws IndexOutOfRangeException.
        /// </summary>
        readonly int _totalComponents;
        readonly IComponent[] _components;
        readonly Stack<IComponent>[] _componentPools;
        readonly PoolMetaData _poolMetaData;

        /// <summary>
        /// Built lazily by GetComponents; null means stale. Any code path that changes which
        /// instance sits in a slot must null it.
        /// </summary>
        IComponent[] _componentsCache;
        /// <summary>
        /// Built lazily by GetComponentIndices. It only needs clearing when a slot switches between
        /// empty and filled, so a replacement keeps it.
        /// </summary>
        int[] _componentIndicesCache;
        /// <summary>
        /// Built lazily by ToString. It depends on the set of components and on the owner count, so
        /// adds, removals and retains drop it.
        /// </summary>
        string _toStringCache;

        /// <summary>
        /// Allocates an all-empty slot array and keeps the pools array by reference. Without
        /// metadata, names fall back to the slot numbers as strings: for totalComponents 3 they are
        /// "0", "1" and "2", so exception messages still name the slot.
        /// </summary>
        public Entity(int totalComponents, Stack<IComponent>[] componentPools, PoolMetaData poolMetaData = null) {
            _totalComponents = totalComponents;
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            if (poolMetaData != null) {
                _poolMetaData = poolMetaData;
            } else {
                var componentNames = new string[totalComponents];
                for (int i = 0; i < componentNames.Length; i++) {
                    componentNames[i] = i.ToString();
                }
                // The fallback makes _poolMetaData non-null in every case, and each exception
                // message below relies on that when it reads componentNames.
                _poolMetaData = new PoolMetaData("No Pool", componentNames, null);
            }
        }

        #region AddComponent

        /// <summary>
        /// Stores a component in an empty slot and returns this for chaining. Throws on a disabled
        /// entity or an occupied slot. The component argument is not checked, so passing null
        /// stores nothing but still fires OnComponentAdded with null.
        /// </summary>
        public Entity AddComponent(int index, IComponent component) {
            // Concatenating this calls ToString, which may rebuild its cache just to format the
            // message.
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot add component '" +
                _poolMetaData.componentNames[index] +
                "' to " + this + "!");
            }

            // An occupied slot is rejected rather than overwritten, because overwriting here would
            // bypass replaceComponent, the replace event and the pooling of the old instance.
            if (HasComponent(index)) {
                throw new EntityAlreadyHasComponentException(
                           index,
                           "Cannot add component '" +
                           _poolMetaData.componentNames[index] +
                           "' to " + this + "!",
                           "You should check if an entity already has the component " +
                           "before adding it or use entity.ReplaceComponent().");
            }

            // All three caches are cleared, because the component list, the index list and the
            // type names shown by ToString all change when a slot fills.
            _components[index] = component;
            _componentsCache = null;
            _componentIndicesCache = null;
            _toStringCache = null;

            // The null check is needed because raising an event with no subscribers would throw
            // NullReferenceException.
            if (OnComponentAdded != null) {
                OnComponentAdded(this, index, component);
            }

            return this;
        }

        #endregion

        #region RemoveComponent

        /// <summary>
        /// Requires an enabled entity whose slot is filled, then delegates to replaceComponent with
        /// null. That fires OnComponentRemoved and pushes the old instance onto its pool.
        /// </summary>
        public Entity RemoveComponent(int index) {
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot remove component '" +
                    _poolMetaData.componentNames[index] +
                    "' from " + this + "!");
            }

            // Removing an absent component throws here, whereas ReplaceComponent with null and an
            // empty slot does nothing.
            if (!HasComponent(index)) {
                throw new EntityDoesNotHaveComponentException(
                    index,
                    "Cannot remove component '" +
                        _poolMetaData.componentNames[index] +
                        "' from " + this + "!",
                    "You should check if an entity has the component " +
                        "before removing it.");
            }

            replaceComponent(index, null);

            return this;
        }

        #endregion

        #region ReplaceComponent

        /// <summary>
        /// Acts as an upsert. Example: slot empty with C fires OnComponentAdded; slot holding A
        /// with C fires OnComponentReplaced(A, C) and pools A; slot holding A with null fires
        /// OnComponentRemoved(A) and pools A; slot empty with null changes nothing.
        /// </summary>
        public Entity ReplaceComponent(int index, IComponent component) {
            if (!_isEnabled) {
                throw new EntityIsNotEnabledException("Cannot replace component '" +
                    _poolMetaData.componentNames[index] +
                    "' on " + this + "!");
            }

            if (HasComponent(index)) {
                replaceComponent(index, component);
            } else if (component != null) {
                AddComponent(index, component);
            }

            return this;
        }

        /// <summary>
        /// Shared by RemoveComponent, ReplaceComponent and RemoveAllComponents. Each caller first
        /// confirms that the slot is occupied, so previousComponent is non-null here.
        /// </summary>
        void replaceComponent(int index, IComponent replacement) {
            var previousComponent = _components[index];
            // Compares references: passing the stored instance again skips the write, the cache
            // clearing and the pooling, and only fires OnComponentReplaced.
            if (replacement != previousComponent) {
                _components[index] = replacement;
                // The component array cache always goes stale when an element changes. The index
                // cache stays valid for a non-null replacement because the slot remains filled.
                _componentsCache = null;
                if (replacement != null) {
                    if (OnComponentReplaced != null) {
                        OnComponentReplaced(this, index, previousComponent, replacement);
                    }
                } else {
                    // On removal the slot becomes empty, so the index list and the ToString text
                    // are stale as well.
                    _componentIndicesCache = null;
                    _toStringCache = null;
                    if (OnComponentRemoved != null) {
                        OnComponentRemoved(this, index, previousComponent);
                    }
                }
                // The old instance is pushed only after listeners have run, so handlers can still
                // read its fields. A later CreateComponent for this index pops it, and the typed
                // Add and Replace methods overwrite its fields.
                GetComponentPool(index).Push(previousComponent);
            } else {
                // Same-instance case: listeners are still told about a replacement when the stored
                // instance was only changed in place.
                if (OnComponentReplaced != null) {
                    OnComponentReplaced(this, index, previousComponent, replacement);
                }
            }
        }

        #endregion

        #region GetComponent

        /// <summary>
        /// Returns the stored instance itself. Editing its fields raises no event, so use
        /// ReplaceComponent when listeners must react.
        /// </summary>
        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntityDoesNotHaveComponentException(
                    index,
                    "Cannot get component '" +
                        _poolMetaData.componentNames[index] +
                        "' from " + this + "!",
                    "You should check if an entity has the component " +
                        "before getting it.");
            }

            return _components[index];
        }

        #endregion

        #region GetComponents

        /// <summary>
        /// Returns the present components in ascending slot order. The array is cached and the same
        /// instance is returned to every caller until a change clears it, so callers must not write
        /// into it.
        /// </summary>
        public IComponent[] GetComponents() {
            if (_componentsCache == null) {
                // The temporary list is borrowed from EntitasCache and handed back after ToArray,
                // so a rebuild allocates only the result array.
                var components = EntitasCache.GetIComponentList();
                for (int i = 0; i < _components.Length; i++) {
                    var component = _components[i];
                    if (component != null) {
                        components.Add(component);
                    }
                }
                _componentsCache = components.ToArray();
                EntitasCache.PushIComponentList(components);
            }

            return _componentsCache;
        }

        #endregion

        #region GetComponentIndices

        /// <summary>
        /// Ascending slot numbers of the present components, cached and shared like GetComponents.
        /// For slots 2 and 7 filled, the result is [2, 7].
        /// </summary>
        public int[] GetComponentIndices() {
            if (_componentIndicesCache == null) {
                var indices = EntitasCache.GetIntList();
                for (int i = 0; i < _components.Length; i++) {
                    if (_components[i] != null) {
                        indices.Add(i);
                    }
                }
                _componentIndicesCache = indices.ToArray();
                EntitasCache.PushIntList(indices);
            }

            return _componentIndicesCache;
        }

        #endregion

        #region HasComponent

        /// <summary>
        /// A component is present exactly when its slot is non-null. An index outside the array
        /// throws rather than returning false.
        /// </summary>
        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        /// <summary>
        /// True when every listed slot is filled; it stops at the first empty one. An empty indices
        /// array yields true.
        /// </summary>
        public bool HasComponents(int[] indices) {
            for (int i = 0; i < indices.Length; i++) {
                if (_components[indices[i]] == null) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True as soon as any listed slot is filled. An empty indices array yields false.
        /// </summary>
        public bool HasAnyComponent(int[] indices) {
            for (int i = 0; i < indices.Length; i++) {
                if (_components[indices[i]] != null) {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region RemoveAllComponents

        /// <summary>
        /// Removes every present component in ascending slot order and fires OnComponentRemoved for
        /// each. It skips the enabled check, which lets destroy call it after disabling the entity.
        /// </summary>
        public void RemoveAllComponents() {
            _toStringCache = null;
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    replaceComponent(i, null);
                }
            }
        }

        #endregion

        #region GetComponentPool

        /// <summary>
        /// Creates the stack for a slot on first use and writes it back into the shared pools
        /// array, so all entities built on that array reuse one stack per index.
        /// </summary>
        public Stack<IComponent> GetComponentPool(int index) {
            var componentPool = _componentPools[index];
            if (componentPool == null) {
                componentPool = new Stack<IComponent>();
                _componentPools[index] = componentPool;
            }

            return componentPool;
        }

        #endregion

        #region CreateComponent

        /// <summary>
        /// Pops a pooled instance when the stack for this index has one, otherwise builds one
        /// through Activator.CreateInstance, which needs a parameterless constructor; type is used
        /// only in that case. A popped instance keeps the field values it had when it was pooled.
        /// </summary>
        public IComponent CreateComponent(int index, Type type) {
            var componentPool = GetComponentPool(index);
            return componentPool.Count > 0 ? componentPool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Same as the overload above, but uses new T(). The cast throws InvalidCastException if
        /// the stack for this index holds an instance of another type.
        /// </summary>
        public T CreateComponent<T>(int index) where T : new() {
            var componentPool = GetComponentPool(index);
            return componentPool.Count > 0 ? (T)componentPool.Pop() : new T();
        }

        #endregion

        #region Retain / Release

        /// <summary>
        /// Gets the number of objects that retain this entity.
        /// </summary>
        public int retainCount { get { return owners.Count; } }

        /// <summary>
        /// Owners are held in a set, which is what makes a second Retain by the same owner throw
        /// instead of counting twice. The set is public and writable; editing it directly skips
        /// both the exceptions and the release event.
        /// </summary>
        public readonly HashSet<object> owners = new HashSet<object>();

        /// Use entity.Retain(this) to manually
        /// increase the retain count of an entity.
        /// Returns itself.
        /// Each time you call Retain(owner) the retainCount gets incremented.
        /// You have to call entity.Release(this) to release an entity.
        public Entity Retain(object owner) {
            // HashSet.Add returns false for an owner that is already present, and that result is
            // turned into EntityIsAlreadyRetainedByOwnerException.
            if (!owners.Add(owner)) {
                throw new EntityIsAlreadyRetainedByOwnerException(this, owner);
            }

            // ToString shows the owner count, so its cached text is dropped.
            _toStringCache = null;

            return this;
        }

        /// Use entity.Release(this) to manually decrease the retain
        /// count of an entity.
        /// Each time you call Release(owner) the retainCount gets decremented.
        /// When the retainCount reaches 0 OnEntityReleased is dispatched.
        public void Release(object owner) {
            // Releasing an object that is not in the set throws, so every Retain must be matched
            // by exactly one Release from the same object.
            if (!owners.Remove(owner)) {
                throw new EntityIsNotRetainedByOwnerException(this, owner);
            }

            // Example: with owners A and B, Release(A) leaves one owner and raises nothing;
            // Release(B) empties the set and fires OnEntityReleased.
            if (owners.Count == 0) {
                _toStringCache = null;

                if (OnEntityReleased != null) {
                    OnEntityReleased(this);
                }
            }
        }

        #endregion

        /// <summary>
        /// The order matters. Disabling first makes any AddComponent from a removal handler throw.
        /// RemoveAllComponents still runs because it bypasses the enabled check. The add, replace
        /// and remove handlers are dropped only afterwards, so the removal events still reach them.
        /// </summary>
        internal void destroy() {
            _isEnabled = false;
            RemoveAllComponents();
            OnComponentAdded = null;
            OnComponentReplaced = null;
            OnComponentRemoved = null;
        }

        /// <summary>
        /// Kept apart from destroy, so release listeners can still run after destroy until this is
        /// called.
        /// </summary>
        internal void removeAllOnEntityReleasedHandlers() {
            OnEntityReleased = null;
        }

        /// <summary>
        /// Formats the creation index, then the owner count after an asterisk, then the component
        /// type names in slot order, each passed through RemoveComponentSuffix and joined by comma
        /// and space. For creation index 5 and two owners, the text starts Entity_5(*2)(.
        /// </summary>
        public override string ToString() {
            if (_toStringCache == null) {
                var sb = new StringBuilder()
                    .Append("Entity_")
                    .Append(_creationIndex)
                    .Append("(*")
                    .Append(retainCount)
                    .Append(")")
                    .Append("(");
                var components = GetComponents();
                // With no components this is -1, so the loop body never runs and the text ends in
                // ().
                var lastComponentIndex = components.Length - 1;
                for (int i = 0; i < components.Length; i++) {
                    sb.Append(components[i].GetType().Name.RemoveComponentSuffix());
                    if (i < lastComponentIndex)
                        sb.Append(", ");
                }
                sb.Append(")");
                _toStringCache = sb.ToString();
            }

            return _toStringCache;
        }

        /// <summary>
        /// Applies each component blueprint in array order, building each instance through the
        /// blueprint's CreateComponent with this entity. With replaceComponents false, an occupied
        /// slot makes AddComponent throw partway through, and the components applied before it stay
        /// applied.
        /// </summary>
        public Entity ApplyBlueprint(Blueprint blueprint, bool replaceComponents = false) {
            var nComponents = blueprint.components.Length;
            for (int i = 0; i < nComponents; i++) {
                var cBlueprint = blueprint.components[i];
                if (replaceComponents) {
                    ReplaceComponent(cBlueprint.index, cBlueprint.CreateComponent(this));
                } else {
                    AddComponent(cBlueprint.index, cBlueprint.CreateComponent(this));
                }
            }

            return this;
        }

        /// <summary>
        /// The flag is the presence of slot 0, so the getter never throws. The setter acts only
        /// when the value changes, so setting true twice is a no-op rather than an add exception.
        /// Adding stores the shared static instance, not a pooled one. The typed members use slots
        /// up to 72, so they need totalComponents of at least 73.
        /// </summary>
        public bool isAttackFastForward {
            get { return HasComponent(0); }
            set {
                if (value != isAttackFastForward) {
                    if (value) {
                        AddComponent(0, attackFastForwardComponent);
                    } else {
                        RemoveComponent(0);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining form of the setter; returns this so that several flags can be set in one
        /// expression.
        /// </summary>
        public Entity IsAttackFastForward(bool value) {
            isAttackFastForward = value;
            return this;
        }

        /// <summary>
        /// Casts the instance in slot 1. It throws EntityDoesNotHaveComponentException when the
        /// slot is empty, so check hasAttackLine first.
        /// </summary>
        public BrataRen.Bounzy.AttackLineComponent attackLine { get { return (BrataRen.Bounzy.AttackLineComponent)GetComponent(1); } }

        public bool hasAttackLine { get { return HasComponent(1); } }

        /// <summary>
        /// Takes a pooled or new instance for slot 1, assigns the controller, then adds it. Throws
        /// if slot 1 is already filled.
        /// </summary>
        public Entity AddAttackLine(BrataRen.Bounzy.AttackLineController newController) {
            var component = this.CreateComponent<BrataRen.Bounzy.AttackLineComponent>(1);
            component.controller = newController;
            return AddComponent(1, component);
        }

        /// <summary>
        /// Fills a fresh or pooled instance rather than editing the stored one, so listeners
        /// receive distinct previous and new components and the previous one returns to the pool.
        /// If slot 1 is empty this acts as an add.
        /// </summary>
        public Entity ReplaceAttackLine(BrataRen.Bounzy.AttackLineController newController) {
            var component = this.CreateComponent<BrataRen.Bounzy.AttackLineComponent>(1);
            component.controller = newController;
            ReplaceComponent(1, component);
            return this;
        }

        /// <summary>
        /// Throws when slot 1 is empty, unlike the flag setters, which ignore a redundant false.
        /// </summary>
        public Entity RemoveAttackLine() {
            return RemoveComponent(1);
        }

        /// <summary>
        /// Flag held in slot 2 through the shared attackStartComponent instance; setting false
        /// removes it and fires OnComponentRemoved.
        /// </summary>
        public bool isAttackStart {
            get { return HasComponent(2); }
            set {
                if (value != isAttackStart) {
                    if (value) {
                        AddComponent(2, attackStartComponent);
                    } else {
                        RemoveComponent(2);
                    }
                }
            }
        }

        public Entity IsAttackStart(bool value) {
            isAttackStart = value;
            return this;
        }

        /// <summary>
        /// Casts slot 3 to BacksideHeroUnit and throws when the slot is empty.
        /// </summary>
        public BrataRen.Bounzy.BacksideHeroUnit backsideHeroUnit { get { return (BrataRen.Bounzy.BacksideHeroUnit)GetComponent(3); } }

        public bool hasBacksideHeroUnit { get { return HasComponent(3); } }

        /// <summary>
        /// The HeroUnitData value is assigned to the component before AddComponent, so
        /// OnComponentAdded listeners already see it.
        /// </summary>
        public Entity AddBacksideHeroUnit(BrataRen.Bounzy.HeroUnitData newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.BacksideHeroUnit>(3);
            component.value = newValue;
            return AddComponent(3, component);
        }

        /// <summary>
        /// Replaces slot 3 with a new or pooled instance carrying newValue, or adds it if the slot
        /// is empty.
        /// </summary>
        public Entity ReplaceBacksideHeroUnit(BrataRen.Bounzy.HeroUnitData newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.BacksideHeroUnit>(3);
            component.value = newValue;
            ReplaceComponent(3, component);
            return this;
        }

        public Entity RemoveBacksideHeroUnit() {
            return RemoveComponent(3);
        }

        /// <summary>
        /// Flag for slot 4. As with every flag here, true adds a shared static instance and false
        /// removes it, and both do nothing when the state already matches.
        /// </summary>
        public bool isBossEnemy {
            get { return HasComponent(4); }
            set {
                if (value != isBossEnemy) {
                    if (value) {
                        AddComponent(4, bossEnemyComponent);
                    } else {
                        RemoveComponent(4);
                    }
                }
            }
        }

        public Entity IsBossEnemy(bool value) {
            isBossEnemy = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 5 using bossLaneComponent; its chaining form IsBossLane returns this.
        /// </summary>
        public bool isBossLane {
            get { return HasComponent(5); }
            set {
                if (value != isBossLane) {
                    if (value) {
                        AddComponent(5, bossLaneComponent);
                    } else {
                        RemoveComponent(5);
                    }
                }
            }
        }

        public Entity IsBossLane(bool value) {
            isBossLane = value;
            return this;
        }

        /// <summary>
        /// Casts slot 6. The IntVector2 value is read from the stored component, so check
        /// hasBringDownBalls first.
        /// </summary>
        public BrataRen.Bounzy.BringDownBallsComponent bringDownBalls { get { return (BrataRen.Bounzy.BringDownBallsComponent)GetComponent(6); } }

        public bool hasBringDownBalls { get { return HasComponent(6); } }

        /// <summary>
        /// Adds slot 6 with value set to newValue; throws if the slot is already filled.
        /// </summary>
        public Entity AddBringDownBalls(IntVector2 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.BringDownBallsComponent>(6);
            component.value = newValue;
            return AddComponent(6, component);
        }

        /// <summary>
        /// Builds a separate instance for slot 6 and passes it to ReplaceComponent, so the old
        /// instance is pooled after the replace event.
        /// </summary>
        public Entity ReplaceBringDownBalls(IntVector2 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.BringDownBallsComponent>(6);
            component.value = newValue;
            ReplaceComponent(6, component);
            return this;
        }

        public Entity RemoveBringDownBalls() {
            return RemoveComponent(6);
        }

        /// <summary>
        /// Flag for slot 7, backed by chestComponent. The name differs from the is-prefix pattern,
        /// but it works the same way: add on true, remove on false, no-op on no change.
        /// </summary>
        public bool carriesChest {
            get { return HasComponent(7); }
            set {
                if (value != carriesChest) {
                    if (value) {
                        AddComponent(7, chestComponent);
                    } else {
                        RemoveComponent(7);
                    }
                }
            }
        }

        /// <summary>
        /// Chaining form, named CarriesChest to match the property.
        /// </summary>
        public Entity CarriesChest(bool value) {
            carriesChest = value;
            return this;
        }

        /// <summary>
        /// Casts slot 8. The chestType string is kept as given, including null.
        /// </summary>
        public BrataRen.Bounzy.ChestDroppedComponent chestDropped { get { return (BrataRen.Bounzy.ChestDroppedComponent)GetComponent(8); } }

        public bool hasChestDropped { get { return HasComponent(8); } }

        /// <summary>
        /// Fills chestType before the add, so added-event handlers can read it.
        /// </summary>
        public Entity AddChestDropped(string newChestType) {
            var component = this.CreateComponent<BrataRen.Bounzy.ChestDroppedComponent>(8);
            component.chestType = newChestType;
            return AddComponent(8, component);
        }

        /// <summary>
        /// A replace on an empty slot 8 falls through to AddComponent inside ReplaceComponent.
        /// </summary>
        public Entity ReplaceChestDropped(string newChestType) {
            var component = this.CreateComponent<BrataRen.Bounzy.ChestDroppedComponent>(8);
            component.chestType = newChestType;
            ReplaceComponent(8, component);
            return this;
        }

        public Entity RemoveChestDropped() {
            return RemoveComponent(8);
        }

        /// <summary>
        /// Flag for slot 9 with the shared chestLaneComponent.
        /// </summary>
        public bool isChestLane {
            get { return HasComponent(9); }
            set {
                if (value != isChestLane) {
                    if (value) {
                        AddComponent(9, chestLaneComponent);
                    } else {
                        RemoveComponent(9);
                    }
                }
            }
        }

        public Entity IsChestLane(bool value) {
            isChestLane = value;
            return this;
        }

        /// <summary>
        /// Casts slot 10. Color is a struct, so value holds its own copy of the color that was
        /// passed in.
        /// </summary>
        public BrataRen.Bounzy.ColorComponent color { get { return (BrataRen.Bounzy.ColorComponent)GetComponent(10); } }

        public bool hasColor { get { return HasComponent(10); } }

        /// <summary>
        /// Adds slot 10 with the given color; throws on an occupied slot.
        /// </summary>
        public Entity AddColor(UnityEngine.Color newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.ColorComponent>(10);
            component.value = newValue;
            return AddComponent(10, component);
        }

        /// <summary>
        /// Replaces slot 10 with a new or pooled instance that holds newValue.
        /// </summary>
        public Entity ReplaceColor(UnityEngine.Color newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.ColorComponent>(10);
            component.value = newValue;
            ReplaceComponent(10, component);
            return this;
        }

        public Entity RemoveColor() {
            return RemoveComponent(10);
        }

        /// <summary>
        /// Flag for slot 11; setting true on an entity that already has it changes nothing and
        /// raises no event.
        /// </summary>
        public bool isCommander {
            get { return HasComponent(11); }
            set {
                if (value != isCommander) {
                    if (value) {
                        AddComponent(11, commanderComponent);
                    } else {
                        RemoveComponent(11);
                    }
                }
            }
        }

        public Entity IsCommander(bool value) {
            isCommander = value;
            return this;
        }

        /// <summary>
        /// Casts slot 12 and exposes an int value; throws when no damage is present.
        /// </summary>
        public BrataRen.Bounzy.DamageComponent damage { get { return (BrataRen.Bounzy.DamageComponent)GetComponent(12); } }

        public bool hasDamage { get { return HasComponent(12); } }

        /// <summary>
        /// Adds slot 12; any value, including zero or a negative one, is stored unchecked.
        /// </summary>
        public Entity AddDamage(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.DamageComponent>(12);
            component.value = newValue;
            return AddComponent(12, component);
        }

        /// <summary>
        /// Replacing with the same number still swaps instances, fires OnComponentReplaced and
        /// pools the old component.
        /// </summary>
        public Entity ReplaceDamage(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.DamageComponent>(12);
            component.value = newValue;
            ReplaceComponent(12, component);
            return this;
        }

        public Entity RemoveDamage() {
            return RemoveComponent(12);
        }

        /// <summary>
        /// Flag for slot 13 through deadComponent. Clearing it removes the component, which fires
        /// OnComponentRemoved.
        /// </summary>
        public bool isDead {
            get { return HasComponent(13); }
            set {
                if (value != isDead) {
                    if (value) {
                        AddComponent(13, deadComponent);
                    } else {
                        RemoveComponent(13);
                    }
                }
            }
        }

        public Entity IsDead(bool value) {
            isDead = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 14 with the shared djinnComponent.
        /// </summary>
        public bool isDjinn {
            get { return HasComponent(14); }
            set {
                if (value != isDjinn) {
                    if (value) {
                        AddComponent(14, djinnComponent);
                    } else {
                        RemoveComponent(14);
                    }
                }
            }
        }

        public Entity IsDjinn(bool value) {
            isDjinn = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 15; its chaining form is IsDjinnEnemy.
        /// </summary>
        public bool isDjinnEnemy {
            get { return HasComponent(15); }
            set {
                if (value != isDjinnEnemy) {
                    if (value) {
                        AddComponent(15, djinnEnemyComponent);
                    } else {
                        RemoveComponent(15);
                    }
                }
            }
        }

        public Entity IsDjinnEnemy(bool value) {
            isDjinnEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 16 to EnemyComponent, whose data field holds the EnemyData that was passed
        /// in.
        /// </summary>
        public BrataRen.Bounzy.EnemyComponent enemy { get { return (BrataRen.Bounzy.EnemyComponent)GetComponent(16); } }

        public bool hasEnemy { get { return HasComponent(16); } }

        /// <summary>
        /// Assigns data and adds slot 16. A reused pooled instance has its data overwritten here.
        /// </summary>
        public Entity AddEnemy(BrataRen.Bounzy.EnemyData newData) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyComponent>(16);
            component.data = newData;
            return AddComponent(16, component);
        }

        /// <summary>
        /// Replaces slot 16 with a new or pooled component carrying newData.
        /// </summary>
        public Entity ReplaceEnemy(BrataRen.Bounzy.EnemyData newData) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyComponent>(16);
            component.data = newData;
            ReplaceComponent(16, component);
            return this;
        }

        public Entity RemoveEnemy() {
            return RemoveComponent(16);
        }

        /// <summary>
        /// Casts slot 17. The map is the dictionary passed in, held by reference, so later edits to
        /// that dictionary change the component without any event.
        /// </summary>
        public BrataRen.Bounzy.EnemyCountComponent enemyCount { get { return (BrataRen.Bounzy.EnemyCountComponent)GetComponent(17); } }

        public bool hasEnemyCount { get { return HasComponent(17); } }

        /// <summary>
        /// Stores the given dictionary reference in slot 17 without copying it, then adds.
        /// </summary>
        public Entity AddEnemyCount(Dictionary<string, int> newMap) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyCountComponent>(17);
            component.map = newMap;
            return AddComponent(17, component);
        }

        /// <summary>
        /// Replaces slot 17 with a component pointing at newMap; to notify listeners after editing
        /// a dictionary in place, replace it.
        /// </summary>
        public Entity ReplaceEnemyCount(Dictionary<string, int> newMap) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyCountComponent>(17);
            component.map = newMap;
            ReplaceComponent(17, component);
            return this;
        }

        public Entity RemoveEnemyCount() {
            return RemoveComponent(17);
        }

        /// <summary>
        /// Casts slot 18 and exposes the stored color value.
        /// </summary>
        public BrataRen.Bounzy.EnemyHealthBarColorComponent enemyHealthBarColor { get { return (BrataRen.Bounzy.EnemyHealthBarColorComponent)GetComponent(18); } }

        public bool hasEnemyHealthBarColor { get { return HasComponent(18); } }

        /// <summary>
        /// Adds slot 18 with the given color.
        /// </summary>
        public Entity AddEnemyHealthBarColor(UnityEngine.Color newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyHealthBarColorComponent>(18);
            component.value = newValue;
            return AddComponent(18, component);
        }

        /// <summary>
        /// Replaces slot 18; adds it if the slot was empty.
        /// </summary>
        public Entity ReplaceEnemyHealthBarColor(UnityEngine.Color newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyHealthBarColorComponent>(18);
            component.value = newValue;
            ReplaceComponent(18, component);
            return this;
        }

        public Entity RemoveEnemyHealthBarColor() {
            return RemoveComponent(18);
        }

        /// <summary>
        /// Casts slot 19, whose probability field holds the SpawnProbability that was passed in.
        /// </summary>
        public BrataRen.Bounzy.EnemySpawnProbabilityComponent enemySpawnProbability { get { return (BrataRen.Bounzy.EnemySpawnProbabilityComponent)GetComponent(19); } }

        public bool hasEnemySpawnProbability { get { return HasComponent(19); } }

        /// <summary>
        /// Adds slot 19 with probability set.
        /// </summary>
        public Entity AddEnemySpawnProbability(BrataRen.Bounzy.SpawnProbability newProbability) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemySpawnProbabilityComponent>(19);
            component.probability = newProbability;
            return AddComponent(19, component);
        }

        /// <summary>
        /// Replaces slot 19 with a new or pooled instance carrying newProbability.
        /// </summary>
        public Entity ReplaceEnemySpawnProbability(BrataRen.Bounzy.SpawnProbability newProbability) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemySpawnProbabilityComponent>(19);
            component.probability = newProbability;
            ReplaceComponent(19, component);
            return this;
        }

        public Entity RemoveEnemySpawnProbability() {
            return RemoveComponent(19);
        }

        /// <summary>
        /// Casts slot 20, which holds a key and a type string.
        /// </summary>
        public BrataRen.Bounzy.EnemyVisualComponent enemyVisual { get { return (BrataRen.Bounzy.EnemyVisualComponent)GetComponent(20); } }

        public bool hasEnemyVisual { get { return HasComponent(20); } }

        /// <summary>
        /// Sets both strings before adding, so handlers see a fully filled component.
        /// </summary>
        public Entity AddEnemyVisual(string newKey, string newType) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyVisualComponent>(20);
            component.key = newKey;
            component.type = newType;
            return AddComponent(20, component);
        }

        /// <summary>
        /// Both fields are reassigned, so no value from a pooled instance survives in the
        /// replacement.
        /// </summary>
        public Entity ReplaceEnemyVisual(string newKey, string newType) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyVisualComponent>(20);
            component.key = newKey;
            component.type = newType;
            ReplaceComponent(20, component);
            return this;
        }

        public Entity RemoveEnemyVisual() {
            return RemoveComponent(20);
        }

        /// <summary>
        /// Casts slot 21, which has the same two string fields as slot 20 but is a separate
        /// component type.
        /// </summary>
        public BrataRen.Bounzy.EnemyVisualInfoComponent enemyVisualInfo { get { return (BrataRen.Bounzy.EnemyVisualInfoComponent)GetComponent(21); } }

        public bool hasEnemyVisualInfo { get { return HasComponent(21); } }

        /// <summary>
        /// Adds slot 21 with key and type set.
        /// </summary>
        public Entity AddEnemyVisualInfo(string newKey, string newType) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyVisualInfoComponent>(21);
            component.key = newKey;
            component.type = newType;
            return AddComponent(21, component);
        }

        /// <summary>
        /// Replaces slot 21, setting both strings on the new instance.
        /// </summary>
        public Entity ReplaceEnemyVisualInfo(string newKey, string newType) {
            var component = this.CreateComponent<BrataRen.Bounzy.EnemyVisualInfoComponent>(21);
            component.key = newKey;
            component.type = newType;
            ReplaceComponent(21, component);
            return this;
        }

        public Entity RemoveEnemyVisualInfo() {
            return RemoveComponent(21);
        }

        /// <summary>
        /// Flag for slot 22 backed by enemyWarningComponent.
        /// </summary>
        public bool isEnemyWarning {
            get { return HasComponent(22); }
            set {
                if (value != isEnemyWarning) {
                    if (value) {
                        AddComponent(22, enemyWarningComponent);
                    } else {
                        RemoveComponent(22);
                    }
                }
            }
        }

        public Entity IsEnemyWarning(bool value) {
            isEnemyWarning = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 23; removing it when absent is skipped by the change check, so no
        /// exception occurs.
        /// </summary>
        public bool isFastEnemy {
            get { return HasComponent(23); }
            set {
                if (value != isFastEnemy) {
                    if (value) {
                        AddComponent(23, fastEnemyComponent);
                    } else {
                        RemoveComponent(23);
                    }
                }
            }
        }

        public Entity IsFastEnemy(bool value) {
            isFastEnemy = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 24. The property and its chaining method are named EnableFastForward
        /// rather than following the is-prefix pattern.
        /// </summary>
        public bool enableFastForward {
            get { return HasComponent(24); }
            set {
                if (value != enableFastForward) {
                    if (value) {
                        AddComponent(24, fastForwardComponent);
                    } else {
                        RemoveComponent(24);
                    }
                }
            }
        }

        public Entity EnableFastForward(bool value) {
            enableFastForward = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 25 through fastLaneComponent.
        /// </summary>
        public bool isFastLane {
            get { return HasComponent(25); }
            set {
                if (value != isFastLane) {
                    if (value) {
                        AddComponent(25, fastLaneComponent);
                    } else {
                        RemoveComponent(25);
                    }
                }
            }
        }

        public Entity IsFastLane(bool value) {
            isFastLane = value;
            return this;
        }

        /// <summary>
        /// Casts slot 0 to FingerDownComponent; throws if slot 0 is empty or holds another type.
        /// </summary>
        public BrataRen.Bounzy.FingerDownComponent fingerDown { get { return (BrataRen.Bounzy.FingerDownComponent)GetComponent(0); } }

        public bool hasFingerDown { get { return HasComponent(0); } }

        /// <summary>
        /// Stores the Lean Touch finger in a slot 0 component and adds it.
        /// </summary>
        public Entity AddFingerDown(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerDownComponent>(0);
            component.finger = newFinger;
            return AddComponent(0, component);
        }

        /// <summary>
        /// Replaces slot 0 with a component holding newFinger.
        /// </summary>
        public Entity ReplaceFingerDown(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerDownComponent>(0);
            component.finger = newFinger;
            ReplaceComponent(0, component);
            return this;
        }

        public Entity RemoveFingerDown() {
            return RemoveComponent(0);
        }

        /// <summary>
        /// Casts slot 1 to FingerDragComponent.
        /// </summary>
        public BrataRen.Bounzy.FingerDragComponent fingerDrag { get { return (BrataRen.Bounzy.FingerDragComponent)GetComponent(1); } }

        public bool hasFingerDrag { get { return HasComponent(1); } }

        /// <summary>
        /// Adds slot 1 carrying the dragged finger.
        /// </summary>
        public Entity AddFingerDrag(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerDragComponent>(1);
            component.finger = newFinger;
            return AddComponent(1, component);
        }

        /// <summary>
        /// Replaces slot 1 with a new or pooled instance holding newFinger.
        /// </summary>
        public Entity ReplaceFingerDrag(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerDragComponent>(1);
            component.finger = newFinger;
            ReplaceComponent(1, component);
            return this;
        }

        public Entity RemoveFingerDrag() {
            return RemoveComponent(1);
        }

        /// <summary>
        /// Casts slot 2 to FingerHeldDownComponent.
        /// </summary>
        public BrataRen.Bounzy.FingerHeldDownComponent fingerHeldDown { get { return (BrataRen.Bounzy.FingerHeldDownComponent)GetComponent(2); } }

        public bool hasFingerHeldDown { get { return HasComponent(2); } }

        /// <summary>
        /// Adds slot 2 with the finger.
        /// </summary>
        public Entity AddFingerHeldDown(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerHeldDownComponent>(2);
            component.finger = newFinger;
            return AddComponent(2, component);
        }

        /// <summary>
        /// Replaces slot 2 with a component carrying newFinger.
        /// </summary>
        public Entity ReplaceFingerHeldDown(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerHeldDownComponent>(2);
            component.finger = newFinger;
            ReplaceComponent(2, component);
            return this;
        }

        public Entity RemoveFingerHeldDown() {
            return RemoveComponent(2);
        }

        /// <summary>
        /// Casts slot 3 to FingerHeldUpComponent.
        /// </summary>
        public BrataRen.Bounzy.FingerHeldUpComponent fingerHeldUp { get { return (BrataRen.Bounzy.FingerHeldUpComponent)GetComponent(3); } }

        public bool hasFingerHeldUp { get { return HasComponent(3); } }

        /// <summary>
        /// Adds slot 3 with the finger.
        /// </summary>
        public Entity AddFingerHeldUp(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerHeldUpComponent>(3);
            component.finger = newFinger;
            return AddComponent(3, component);
        }

        /// <summary>
        /// Replaces slot 3, or adds it when the slot is empty.
        /// </summary>
        public Entity ReplaceFingerHeldUp(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerHeldUpComponent>(3);
            component.finger = newFinger;
            ReplaceComponent(3, component);
            return this;
        }

        public Entity RemoveFingerHeldUp() {
            return RemoveComponent(3);
        }

        /// <summary>
        /// Casts slot 4 to FingerSetComponent.
        /// </summary>
        public BrataRen.Bounzy.FingerSetComponent fingerSet { get { return (BrataRen.Bounzy.FingerSetComponent)GetComponent(4); } }

        public bool hasFingerSet { get { return HasComponent(4); } }

        /// <summary>
        /// Adds slot 4 holding the finger.
        /// </summary>
        public Entity AddFingerSet(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerSetComponent>(4);
            component.finger = newFinger;
            return AddComponent(4, component);
        }

        /// <summary>
        /// Replaces slot 4 with a new or pooled instance.
        /// </summary>
        public Entity ReplaceFingerSet(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerSetComponent>(4);
            component.finger = newFinger;
            ReplaceComponent(4, component);
            return this;
        }

        public Entity RemoveFingerSet() {
            return RemoveComponent(4);
        }

        /// <summary>
        /// Casts slot 5 to FingerSwipeComponent.
        /// </summary>
        public BrataRen.Bounzy.FingerSwipeComponent fingerSwipe { get { return (BrataRen.Bounzy.FingerSwipeComponent)GetComponent(5); } }

        public bool hasFingerSwipe { get { return HasComponent(5); } }

        /// <summary>
        /// Adds slot 5 holding the swiping finger.
        /// </summary>
        public Entity AddFingerSwipe(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerSwipeComponent>(5);
            component.finger = newFinger;
            return AddComponent(5, component);
        }

        /// <summary>
        /// Replaces slot 5 with a component carrying newFinger.
        /// </summary>
        public Entity ReplaceFingerSwipe(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerSwipeComponent>(5);
            component.finger = newFinger;
            ReplaceComponent(5, component);
            return this;
        }

        public Entity RemoveFingerSwipe() {
            return RemoveComponent(5);
        }

        /// <summary>
        /// Casts slot 6 to FingerUpComponent.
        /// </summary>
        public BrataRen.Bounzy.FingerUpComponent fingerUp { get { return (BrataRen.Bounzy.FingerUpComponent)GetComponent(6); } }

        public bool hasFingerUp { get { return HasComponent(6); } }

        /// <summary>
        /// Adds slot 6 with the released finger.
        /// </summary>
        public Entity AddFingerUp(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerUpComponent>(6);
            component.finger = newFinger;
            return AddComponent(6, component);
        }

        /// <summary>
        /// Replaces slot 6 with a new or pooled component.
        /// </summary>
        public Entity ReplaceFingerUp(Lean.LeanFinger newFinger) {
            var component = this.CreateComponent<BrataRen.Bounzy.FingerUpComponent>(6);
            component.finger = newFinger;
            ReplaceComponent(6, component);
            return this;
        }

        public Entity RemoveFingerUp() {
            return RemoveComponent(6);
        }

        /// <summary>
        /// Casts slot 26, which holds a float strength and a Vector3 direction.
        /// </summary>
        public BrataRen.Bounzy.ForceComponent force { get { return (BrataRen.Bounzy.ForceComponent)GetComponent(26); } }

        public bool hasForce { get { return HasComponent(26); } }

        /// <summary>
        /// Sets strength and direction, then adds slot 26. The direction is stored as given,
        /// without normalising.
        /// </summary>
        public Entity AddForce(float newStrength, UnityEngine.Vector3 newDirection) {
            var component = this.CreateComponent<BrataRen.Bounzy.ForceComponent>(26);
            component.strength = newStrength;
            component.direction = newDirection;
            return AddComponent(26, component);
        }

        /// <summary>
        /// Replaces slot 26; both fields are written, so no stale value from a pooled instance
        /// survives.
        /// </summary>
        public Entity ReplaceForce(float newStrength, UnityEngine.Vector3 newDirection) {
            var component = this.CreateComponent<BrataRen.Bounzy.ForceComponent>(26);
            component.strength = newStrength;
            component.direction = newDirection;
            ReplaceComponent(26, component);
            return this;
        }

        public Entity RemoveForce() {
            return RemoveComponent(26);
        }

        /// <summary>
        /// Casts slot 27 to FrontlineHeroUnit, which holds the same HeroUnitData type as slot 3.
        /// </summary>
        public BrataRen.Bounzy.FrontlineHeroUnit frontlineHeroUnit { get { return (BrataRen.Bounzy.FrontlineHeroUnit)GetComponent(27); } }

        public bool hasFrontlineHeroUnit { get { return HasComponent(27); } }

        /// <summary>
        /// Adds slot 27 with its value set.
        /// </summary>
        public Entity AddFrontlineHeroUnit(BrataRen.Bounzy.HeroUnitData newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.FrontlineHeroUnit>(27);
            component.value = newValue;
            return AddComponent(27, component);
        }

        /// <summary>
        /// Replaces slot 27 with a component carrying newValue.
        /// </summary>
        public Entity ReplaceFrontlineHeroUnit(BrataRen.Bounzy.HeroUnitData newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.FrontlineHeroUnit>(27);
            component.value = newValue;
            ReplaceComponent(27, component);
            return this;
        }

        public Entity RemoveFrontlineHeroUnit() {
            return RemoveComponent(27);
        }

        /// <summary>
        /// Casts slot 28, which holds a Vector3 attackDirection.
        /// </summary>
        public BrataRen.Bounzy.GameDataComponent gameData { get { return (BrataRen.Bounzy.GameDataComponent)GetComponent(28); } }

        public bool hasGameData { get { return HasComponent(28); } }

        /// <summary>
        /// Adds slot 28 with attackDirection set.
        /// </summary>
        public Entity AddGameData(UnityEngine.Vector3 newAttackDirection) {
            var component = this.CreateComponent<BrataRen.Bounzy.GameDataComponent>(28);
            component.attackDirection = newAttackDirection;
            return AddComponent(28, component);
        }

        /// <summary>
        /// Replaces slot 28 with a new or pooled instance holding the new direction.
        /// </summary>
        public Entity ReplaceGameData(UnityEngine.Vector3 newAttackDirection) {
            var component = this.CreateComponent<BrataRen.Bounzy.GameDataComponent>(28);
            component.attackDirection = newAttackDirection;
            ReplaceComponent(28, component);
            return this;
        }

        public Entity RemoveGameData() {
            return RemoveComponent(28);
        }

        /// <summary>
        /// Casts slot 29, whose value is a GameStatus.
        /// </summary>
        public BrataRen.Bounzy.GameStatusComponent gameStatus { get { return (BrataRen.Bounzy.GameStatusComponent)GetComponent(29); } }

        public bool hasGameStatus { get { return HasComponent(29); } }

        /// <summary>
        /// Adds slot 29 with the given status.
        /// </summary>
        public Entity AddGameStatus(BrataRen.Bounzy.GameStatus newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.GameStatusComponent>(29);
            component.value = newValue;
            return AddComponent(29, component);
        }

        /// <summary>
        /// Replacing the status always fires OnComponentReplaced, even when the new status equals
        /// the old one, because a different instance is stored.
        /// </summary>
        public Entity ReplaceGameStatus(BrataRen.Bounzy.GameStatus newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.GameStatusComponent>(29);
            component.value = newValue;
            ReplaceComponent(29, component);
            return this;
        }

        public Entity RemoveGameStatus() {
            return RemoveComponent(29);
        }

        /// <summary>
        /// Casts slot 30. Unlike the flags, its presence alone is not the state: the bool isActive
        /// inside it carries it.
        /// </summary>
        public BrataRen.Bounzy.GhostComponent ghost { get { return (BrataRen.Bounzy.GhostComponent)GetComponent(30); } }

        public bool hasGhost { get { return HasComponent(30); } }

        /// <summary>
        /// Adds slot 30 with isActive set; a component with isActive false still counts as present.
        /// </summary>
        public Entity AddGhost(bool newIsActive) {
            var component = this.CreateComponent<BrataRen.Bounzy.GhostComponent>(30);
            component.isActive = newIsActive;
            return AddComponent(30, component);
        }

        /// <summary>
        /// Replaces slot 30 with a component carrying newIsActive.
        /// </summary>
        public Entity ReplaceGhost(bool newIsActive) {
            var component = this.CreateComponent<BrataRen.Bounzy.GhostComponent>(30);
            component.isActive = newIsActive;
            ReplaceComponent(30, component);
            return this;
        }

        public Entity RemoveGhost() {
            return RemoveComponent(30);
        }

        /// <summary>
        /// Flag for slot 31 through ghostEnemyComponent.
        /// </summary>
        public bool isGhostEnemy {
            get { return HasComponent(31); }
            set {
                if (value != isGhostEnemy) {
                    if (value) {
                        AddComponent(31, ghostEnemyComponent);
                    } else {
                        RemoveComponent(31);
                    }
                }
            }
        }

        public Entity IsGhostEnemy(bool value) {
            isGhostEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 0 to GoldComponent and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.GoldComponent gold { get { return (BrataRen.Bounzy.GoldComponent)GetComponent(0); } }

        public bool hasGold { get { return HasComponent(0); } }

        /// <summary>
        /// Adds slot 0 with the gold amount.
        /// </summary>
        public Entity AddGold(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.GoldComponent>(0);
            component.value = newValue;
            return AddComponent(0, component);
        }

        /// <summary>
        /// Replaces slot 0 with a new or pooled instance holding newValue.
        /// </summary>
        public Entity ReplaceGold(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.GoldComponent>(0);
            component.value = newValue;
            ReplaceComponent(0, component);
            return this;
        }

        public Entity RemoveGold() {
            return RemoveComponent(0);
        }

        /// <summary>
        /// Casts slot 32. The nodes array is held by reference, so writes into it do not raise
        /// component events.
        /// </summary>
        public BrataRen.Bounzy.GridComponent grid { get { return (BrataRen.Bounzy.GridComponent)GetComponent(32); } }

        public bool hasGrid { get { return HasComponent(32); } }

        /// <summary>
        /// Stores the size and the node array reference, then adds slot 32.
        /// </summary>
        public Entity AddGrid(BrataRen.Bounzy.Size newSize, Entity[,] newNodes) {
            var component = this.CreateComponent<BrataRen.Bounzy.GridComponent>(32);
            component.size = newSize;
            component.nodes = newNodes;
            return AddComponent(32, component);
        }

        /// <summary>
        /// Replaces slot 32 with a component holding newSize and newNodes.
        /// </summary>
        public Entity ReplaceGrid(BrataRen.Bounzy.Size newSize, Entity[,] newNodes) {
            var component = this.CreateComponent<BrataRen.Bounzy.GridComponent>(32);
            component.size = newSize;
            component.nodes = newNodes;
            ReplaceComponent(32, component);
            return this;
        }

        public Entity RemoveGrid() {
            return RemoveComponent(32);
        }

        /// <summary>
        /// Casts slot 33, which holds an int value and a list of pending damages held by reference.
        /// </summary>
        public BrataRen.Bounzy.HealthComponent health { get { return (BrataRen.Bounzy.HealthComponent)GetComponent(33); } }

        public bool hasHealth { get { return HasComponent(33); } }

        /// <summary>
        /// Stores the list reference given, so two entities added with the same list share it.
        /// </summary>
        public Entity AddHealth(int newValue, List<BrataRen.Bounzy.Damage> newPendingDamages) {
            var component = this.CreateComponent<BrataRen.Bounzy.HealthComponent>(33);
            component.value = newValue;
            component.pendingDamages = newPendingDamages;
            return AddComponent(33, component);
        }

        /// <summary>
        /// Replaces slot 33. Editing pendingDamages in place instead raises no event, so use this
        /// when listeners must see the change.
        /// </summary>
        public Entity ReplaceHealth(int newValue, List<BrataRen.Bounzy.Damage> newPendingDamages) {
            var component = this.CreateComponent<BrataRen.Bounzy.HealthComponent>(33);
            component.value = newValue;
            component.pendingDamages = newPendingDamages;
            ReplaceComponent(33, component);
            return this;
        }

        public Entity RemoveHealth() {
            return RemoveComponent(33);
        }

        /// <summary>
        /// Casts slot 0 to HeroInfoComponent, which holds three strings.
        /// </summary>
        public BrataRen.Bounzy.HeroInfoComponent heroInfo { get { return (BrataRen.Bounzy.HeroInfoComponent)GetComponent(0); } }

        public bool hasHeroInfo { get { return HasComponent(0); } }

        /// <summary>
        /// Sets heroName, heroInfo and heroInfoImagePath, then adds slot 0.
        /// </summary>
        public Entity AddHeroInfo(string newHeroName, string newHeroInfo, string newHeroInfoImagePath) {
            var component = this.CreateComponent<BrataRen.Bounzy.HeroInfoComponent>(0);
            component.heroName = newHeroName;
            component.heroInfo = newHeroInfo;
            component.heroInfoImagePath = newHeroInfoImagePath;
            return AddComponent(0, component);
        }

        /// <summary>
        /// Replaces slot 0, writing all three strings onto the new instance.
        /// </summary>
        public Entity ReplaceHeroInfo(string newHeroName, string newHeroInfo, string newHeroInfoImagePath) {
            var component = this.CreateComponent<BrataRen.Bounzy.HeroInfoComponent>(0);
            component.heroName = newHeroName;
            component.heroInfo = newHeroInfo;
            component.heroInfoImagePath = newHeroInfoImagePath;
            ReplaceComponent(0, component);
            return this;
        }

        public Entity RemoveHeroInfo() {
            return RemoveComponent(0);
        }

        /// <summary>
        /// Casts slot 34, whose data is the HeroUnitData that was passed in.
        /// </summary>
        public BrataRen.Bounzy.HeroUnitComponent heroUnit { get { return (BrataRen.Bounzy.HeroUnitComponent)GetComponent(34); } }

        public bool hasHeroUnit { get { return HasComponent(34); } }

        /// <summary>
        /// Adds slot 34 with data set.
        /// </summary>
        public Entity AddHeroUnit(BrataRen.Bounzy.HeroUnitData newData) {
            var component = this.CreateComponent<BrataRen.Bounzy.HeroUnitComponent>(34);
            component.data = newData;
            return AddComponent(34, component);
        }

        /// <summary>
        /// Replaces slot 34 with a new or pooled component carrying newData.
        /// </summary>
        public Entity ReplaceHeroUnit(BrataRen.Bounzy.HeroUnitData newData) {
            var component = this.CreateComponent<BrataRen.Bounzy.HeroUnitComponent>(34);
            component.data = newData;
            ReplaceComponent(34, component);
            return this;
        }

        public Entity RemoveHeroUnit() {
            return RemoveComponent(34);
        }

        /// <summary>
        /// Flag for slot 35 backed by hitWallComponent.
        /// </summary>
        public bool isHitWall {
            get { return HasComponent(35); }
            set {
                if (value != isHitWall) {
                    if (value) {
                        AddComponent(35, hitWallComponent);
                    } else {
                        RemoveComponent(35);
                    }
                }
            }
        }

        public Entity IsHitWall(bool value) {
            isHitWall = value;
            return this;
        }

        /// <summary>
        /// Casts slot 36 and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.HitWaveComponent hitWave { get { return (BrataRen.Bounzy.HitWaveComponent)GetComponent(36); } }

        public bool hasHitWave { get { return HasComponent(36); } }

        /// <summary>
        /// Adds slot 36 with the given value.
        /// </summary>
        public Entity AddHitWave(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.HitWaveComponent>(36);
            component.value = newValue;
            return AddComponent(36, component);
        }

        /// <summary>
        /// Replaces slot 36 with a component holding newValue.
        /// </summary>
        public Entity ReplaceHitWave(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.HitWaveComponent>(36);
            component.value = newValue;
            ReplaceComponent(36, component);
            return this;
        }

        public Entity RemoveHitWave() {
            return RemoveComponent(36);
        }

        /// <summary>
        /// Casts slot 37, which holds a Vector3.
        /// </summary>
        public BrataRen.Bounzy.IndicatorPositionComponent indicatorPosition { get { return (BrataRen.Bounzy.IndicatorPositionComponent)GetComponent(37); } }

        public bool hasIndicatorPosition { get { return HasComponent(37); } }

        /// <summary>
        /// Adds slot 37 with the position.
        /// </summary>
        public Entity AddIndicatorPosition(UnityEngine.Vector3 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.IndicatorPositionComponent>(37);
            component.value = newValue;
            return AddComponent(37, component);
        }

        /// <summary>
        /// Replaces slot 37; calling this each frame allocates nothing once the slot 37 stack holds
        /// an instance, since the old one is pooled and popped again.
        /// </summary>
        public Entity ReplaceIndicatorPosition(UnityEngine.Vector3 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.IndicatorPositionComponent>(37);
            component.value = newValue;
            ReplaceComponent(37, component);
            return this;
        }

        public Entity RemoveIndicatorPosition() {
            return RemoveComponent(37);
        }

        /// <summary>
        /// Flag stored in slot 7 via the shared inputDestroyComponent.
        /// </summary>
        public bool isInputDestroy {
            get { return HasComponent(7); }
            set {
                if (value != isInputDestroy) {
                    if (value) {
                        AddComponent(7, inputDestroyComponent);
                    } else {
                        RemoveComponent(7);
                    }
                }
            }
        }

        public Entity IsInputDestroy(bool value) {
            isInputDestroy = value;
            return this;
        }

        /// <summary>
        /// Flag stored in slot 8 via insideGameAreaComponent.
        /// </summary>
        public bool isInsideGameArea {
            get { return HasComponent(8); }
            set {
                if (value != isInsideGameArea) {
                    if (value) {
                        AddComponent(8, insideGameAreaComponent);
                    } else {
                        RemoveComponent(8);
                    }
                }
            }
        }

        public Entity IsInsideGameArea(bool value) {
            isInsideGameArea = value;
            return this;
        }

        /// <summary>
        /// Casts slot 38 and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.JuggernautRemainingDamageComponent juggernautRemainingDamage { get { return (BrataRen.Bounzy.JuggernautRemainingDamageComponent)GetComponent(38); } }

        public bool hasJuggernautRemainingDamage { get { return HasComponent(38); } }

        /// <summary>
        /// Adds slot 38; the value is not range-checked.
        /// </summary>
        public Entity AddJuggernautRemainingDamage(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.JuggernautRemainingDamageComponent>(38);
            component.value = newValue;
            return AddComponent(38, component);
        }

        /// <summary>
        /// Replaces slot 38 with a component holding newValue.
        /// </summary>
        public Entity ReplaceJuggernautRemainingDamage(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.JuggernautRemainingDamageComponent>(38);
            component.value = newValue;
            ReplaceComponent(38, component);
            return this;
        }

        public Entity RemoveJuggernautRemainingDamage() {
            return RemoveComponent(38);
        }

        /// <summary>
        /// Flag for slot 39 through juggernautTouchedComponent.
        /// </summary>
        public bool isJuggernautTouched {
            get { return HasComponent(39); }
            set {
                if (value != isJuggernautTouched) {
                    if (value) {
                        AddComponent(39, juggernautTouchedComponent);
                    } else {
                        RemoveComponent(39);
                    }
                }
            }
        }

        public Entity IsJuggernautTouched(bool value) {
            isJuggernautTouched = value;
            return this;
        }

        /// <summary>
        /// Casts slot 40, which holds an int index.
        /// </summary>
        public BrataRen.Bounzy.LaneComponent lane { get { return (BrataRen.Bounzy.LaneComponent)GetComponent(40); } }

        public bool hasLane { get { return HasComponent(40); } }

        /// <summary>
        /// Adds slot 40 with index set.
        /// </summary>
        public Entity AddLane(int newIndex) {
            var component = this.CreateComponent<BrataRen.Bounzy.LaneComponent>(40);
            component.index = newIndex;
            return AddComponent(40, component);
        }

        /// <summary>
        /// Replaces slot 40 with a component carrying newIndex.
        /// </summary>
        public Entity ReplaceLane(int newIndex) {
            var component = this.CreateComponent<BrataRen.Bounzy.LaneComponent>(40);
            component.index = newIndex;
            ReplaceComponent(40, component);
            return this;
        }

        public Entity RemoveLane() {
            return RemoveComponent(40);
        }

        /// <summary>
        /// Casts slot 41, which holds a float time.
        /// </summary>
        public BrataRen.Bounzy.LastHitComponent lastHit { get { return (BrataRen.Bounzy.LastHitComponent)GetComponent(41); } }

        public bool hasLastHit { get { return HasComponent(41); } }

        /// <summary>
        /// Adds slot 41 with the given time.
        /// </summary>
        public Entity AddLastHit(float newTime) {
            var component = this.CreateComponent<BrataRen.Bounzy.LastHitComponent>(41);
            component.time = newTime;
            return AddComponent(41, component);
        }

        /// <summary>
        /// Replaces slot 41 with a new or pooled instance holding newTime.
        /// </summary>
        public Entity ReplaceLastHit(float newTime) {
            var component = this.CreateComponent<BrataRen.Bounzy.LastHitComponent>(41);
            component.time = newTime;
            ReplaceComponent(41, component);
            return this;
        }

        public Entity RemoveLastHit() {
            return RemoveComponent(41);
        }

        /// <summary>
        /// Casts slot 42, which holds a single int y.
        /// </summary>
        public BrataRen.Bounzy.LastPositionIndexComponent lastPositionIndex { get { return (BrataRen.Bounzy.LastPositionIndexComponent)GetComponent(42); } }

        public bool hasLastPositionIndex { get { return HasComponent(42); } }

        /// <summary>
        /// Adds slot 42 with y set.
        /// </summary>
        public Entity AddLastPositionIndex(int newY) {
            var component = this.CreateComponent<BrataRen.Bounzy.LastPositionIndexComponent>(42);
            component.y = newY;
            return AddComponent(42, component);
        }

        /// <summary>
        /// Replaces slot 42 with a component holding newY.
        /// </summary>
        public Entity ReplaceLastPositionIndex(int newY) {
            var component = this.CreateComponent<BrataRen.Bounzy.LastPositionIndexComponent>(42);
            component.y = newY;
            ReplaceComponent(42, component);
            return this;
        }

        public Entity RemoveLastPositionIndex() {
            return RemoveComponent(42);
        }

        /// <summary>
        /// Flag for slot 43 through lastUnitComponent.
        /// </summary>
        public bool isLastUnit {
            get { return HasComponent(43); }
            set {
                if (value != isLastUnit) {
                    if (value) {
                        AddComponent(43, lastUnitComponent);
                    } else {
                        RemoveComponent(43);
                    }
                }
            }
        }

        public Entity IsLastUnit(bool value) {
            isLastUnit = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 44 through lastUnitSpawnedComponent.
        /// </summary>
        public bool isLastUnitSpawned {
            get { return HasComponent(44); }
            set {
                if (value != isLastUnitSpawned) {
                    if (value) {
                        AddComponent(44, lastUnitSpawnedComponent);
                    } else {
                        RemoveComponent(44);
                    }
                }
            }
        }

        public Entity IsLastUnitSpawned(bool value) {
            isLastUnitSpawned = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 45; as with the other flags, the added component is a static instance
        /// shared by every entity.
        /// </summary>
        public bool isLightningStrikePowerUp {
            get { return HasComponent(45); }
            set {
                if (value != isLightningStrikePowerUp) {
                    if (value) {
                        AddComponent(45, lightningStrikePowerUpComponent);
                    } else {
                        RemoveComponent(45);
                    }
                }
            }
        }

        public Entity IsLightningStrikePowerUp(bool value) {
            isLightningStrikePowerUp = value;
            return this;
        }

        /// <summary>
        /// Casts slot 0 to MageAnimationComponent, which holds a name string.
        /// </summary>
        public BrataRen.Bounzy.MageAnimationComponent mageAnimation { get { return (BrataRen.Bounzy.MageAnimationComponent)GetComponent(0); } }

        public bool hasMageAnimation { get { return HasComponent(0); } }

        /// <summary>
        /// Adds slot 0 with the name.
        /// </summary>
        public Entity AddMageAnimation(string newName) {
            var component = this.CreateComponent<BrataRen.Bounzy.MageAnimationComponent>(0);
            component.name = newName;
            return AddComponent(0, component);
        }

        /// <summary>
        /// Replaces slot 0 with a component carrying newName.
        /// </summary>
        public Entity ReplaceMageAnimation(string newName) {
            var component = this.CreateComponent<BrataRen.Bounzy.MageAnimationComponent>(0);
            component.name = newName;
            ReplaceComponent(0, component);
            return this;
        }

        public Entity RemoveMageAnimation() {
            return RemoveComponent(0);
        }

        /// <summary>
        /// Casts slot 1, which holds a target Vector3, a float duration, a bool faceUp and an
        /// Action callback.
        /// </summary>
        public BrataRen.Bounzy.MagePositionComponent magePosition { get { return (BrataRen.Bounzy.MagePositionComponent)GetComponent(1); } }

        public bool hasMagePosition { get { return HasComponent(1); } }

        /// <summary>
        /// Sets all four fields, including the onComplete delegate, which stays referenced by the
        /// component until it is overwritten.
        /// </summary>
        public Entity AddMagePosition(UnityEngine.Vector3 newPosition, float newDuration, bool newFaceUp, Action newOnComplete) {
            var component = this.CreateComponent<BrataRen.Bounzy.MagePositionComponent>(1);
            component.position = newPosition;
            component.duration = newDuration;
            component.faceUp = newFaceUp;
            component.onComplete = newOnComplete;
            return AddComponent(1, component);
        }

        /// <summary>
        /// Replaces slot 1. All four fields are written, so a pooled instance keeps no callback
        /// from its previous use.
        /// </summary>
        public Entity ReplaceMagePosition(UnityEngine.Vector3 newPosition, float newDuration, bool newFaceUp, Action newOnComplete) {
            var component = this.CreateComponent<BrataRen.Bounzy.MagePositionComponent>(1);
            component.position = newPosition;
            component.duration = newDuration;
            component.faceUp = newFaceUp;
            component.onComplete = newOnComplete;
            ReplaceComponent(1, component);
            return this;
        }

        public Entity RemoveMagePosition() {
            return RemoveComponent(1);
        }

        /// <summary>
        /// Flag for slot 46 via meteorStrikePowerUpComponent.
        /// </summary>
        public bool isMeteorStrikePowerUp {
            get { return HasComponent(46); }
            set {
                if (value != isMeteorStrikePowerUp) {
                    if (value) {
                        AddComponent(46, meteorStrikePowerUpComponent);
                    } else {
                        RemoveComponent(46);
                    }
                }
            }
        }

        public Entity IsMeteorStrikePowerUp(bool value) {
            isMeteorStrikePowerUp = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 47 via newSpawnedEnemyComponent.
        /// </summary>
        public bool isNewSpawnedEnemy {
            get { return HasComponent(47); }
            set {
                if (value != isNewSpawnedEnemy) {
                    if (value) {
                        AddComponent(47, newSpawnedEnemyComponent);
                    } else {
                        RemoveComponent(47);
                    }
                }
            }
        }

        public Entity IsNewSpawnedEnemy(bool value) {
            isNewSpawnedEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 48 and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.NinjaDamageComponent ninjaDamage { get { return (BrataRen.Bounzy.NinjaDamageComponent)GetComponent(48); } }

        public bool hasNinjaDamage { get { return HasComponent(48); } }

        /// <summary>
        /// Adds slot 48 with the given value.
        /// </summary>
        public Entity AddNinjaDamage(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.NinjaDamageComponent>(48);
            component.value = newValue;
            return AddComponent(48, component);
        }

        /// <summary>
        /// Replaces slot 48 with a component holding newValue.
        /// </summary>
        public Entity ReplaceNinjaDamage(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.NinjaDamageComponent>(48);
            component.value = newValue;
            ReplaceComponent(48, component);
            return this;
        }

        public Entity RemoveNinjaDamage() {
            return RemoveComponent(48);
        }

        /// <summary>
        /// Casts slot 49, which holds an int hitCount.
        /// </summary>
        public BrataRen.Bounzy.NinjaHeroComponent ninjaHero { get { return (BrataRen.Bounzy.NinjaHeroComponent)GetComponent(49); } }

        public bool hasNinjaHero { get { return HasComponent(49); } }

        /// <summary>
        /// Adds slot 49 with hitCount set.
        /// </summary>
        public Entity AddNinjaHero(int newHitCount) {
            var component = this.CreateComponent<BrataRen.Bounzy.NinjaHeroComponent>(49);
            component.hitCount = newHitCount;
            return AddComponent(49, component);
        }

        /// <summary>
        /// Replaces slot 49 with a new or pooled instance carrying newHitCount.
        /// </summary>
        public Entity ReplaceNinjaHero(int newHitCount) {
            var component = this.CreateComponent<BrataRen.Bounzy.NinjaHeroComponent>(49);
            component.hitCount = newHitCount;
            ReplaceComponent(49, component);
            return this;
        }

        public Entity RemoveNinjaHero() {
            return RemoveComponent(49);
        }

        /// <summary>
        /// Casts slot 50, which holds an origin Index and an Index array held by reference.
        /// </summary>
        public BrataRen.Bounzy.NodeComponent node { get { return (BrataRen.Bounzy.NodeComponent)GetComponent(50); } }

        public bool hasNode { get { return HasComponent(50); } }

        /// <summary>
        /// Stores the origin and the indices array reference, then adds slot 50.
        /// </summary>
        public Entity AddNode(BrataRen.Bounzy.Index newOrigin, BrataRen.Bounzy.Index[] newIndices) {
            var component = this.CreateComponent<BrataRen.Bounzy.NodeComponent>(50);
            component.origin = newOrigin;
            component.indices = newIndices;
            return AddComponent(50, component);
        }

        /// <summary>
        /// Replaces slot 50 with a component holding newOrigin and newIndices.
        /// </summary>
        public Entity ReplaceNode(BrataRen.Bounzy.Index newOrigin, BrataRen.Bounzy.Index[] newIndices) {
            var component = this.CreateComponent<BrataRen.Bounzy.NodeComponent>(50);
            component.origin = newOrigin;
            component.indices = newIndices;
            ReplaceComponent(50, component);
            return this;
        }

        public Entity RemoveNode() {
            return RemoveComponent(50);
        }

        /// <summary>
        /// Flag stored in slot 9 via onGUIComponent.
        /// </summary>
        public bool isOnGUI {
            get { return HasComponent(9); }
            set {
                if (value != isOnGUI) {
                    if (value) {
                        AddComponent(9, onGUIComponent);
                    } else {
                        RemoveComponent(9);
                    }
                }
            }
        }

        public Entity IsOnGUI(bool value) {
            isOnGUI = value;
            return this;
        }

        /// <summary>
        /// Casts slot 51. Its field is named Damage with a capital letter, unlike the other fields
        /// here.
        /// </summary>
        public BrataRen.Bounzy.PoisonHeroComponent poisonHero { get { return (BrataRen.Bounzy.PoisonHeroComponent)GetComponent(51); } }

        public bool hasPoisonHero { get { return HasComponent(51); } }

        /// <summary>
        /// Adds slot 51 with Damage set.
        /// </summary>
        public Entity AddPoisonHero(int newDamage) {
            var component = this.CreateComponent<BrataRen.Bounzy.PoisonHeroComponent>(51);
            component.Damage = newDamage;
            return AddComponent(51, component);
        }

        /// <summary>
        /// Replaces slot 51 with a component carrying newDamage.
        /// </summary>
        public Entity ReplacePoisonHero(int newDamage) {
            var component = this.CreateComponent<BrataRen.Bounzy.PoisonHeroComponent>(51);
            component.Damage = newDamage;
            ReplaceComponent(51, component);
            return this;
        }

        public Entity RemovePoisonHero() {
            return RemoveComponent(51);
        }

        /// <summary>
        /// Casts slot 52, which holds a Vector3 value.
        /// </summary>
        public BrataRen.Bounzy.PositionComponent position { get { return (BrataRen.Bounzy.PositionComponent)GetComponent(52); } }

        public bool hasPosition { get { return HasComponent(52); } }

        /// <summary>
        /// Adds slot 52 with the position.
        /// </summary>
        public Entity AddPosition(UnityEngine.Vector3 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.PositionComponent>(52);
            component.value = newValue;
            return AddComponent(52, component);
        }

        /// <summary>
        /// Replaces slot 52. Each call fires OnComponentReplaced and pools the old instance, which
        /// the next call can pop again.
        /// </summary>
        public Entity ReplacePosition(UnityEngine.Vector3 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.PositionComponent>(52);
            component.value = newValue;
            ReplaceComponent(52, component);
            return this;
        }

        public Entity RemovePosition() {
            return RemoveComponent(52);
        }

        /// <summary>
        /// Casts slot 53, which holds a name string.
        /// </summary>
        public BrataRen.Bounzy.PrefabComponent prefab { get { return (BrataRen.Bounzy.PrefabComponent)GetComponent(53); } }

        public bool hasPrefab { get { return HasComponent(53); } }

        /// <summary>
        /// Adds slot 53 with the name.
        /// </summary>
        public Entity AddPrefab(string newName) {
            var component = this.CreateComponent<BrataRen.Bounzy.PrefabComponent>(53);
            component.name = newName;
            return AddComponent(53, component);
        }

        /// <summary>
        /// Replaces slot 53 with a component carrying newName.
        /// </summary>
        public Entity ReplacePrefab(string newName) {
            var component = this.CreateComponent<BrataRen.Bounzy.PrefabComponent>(53);
            component.name = newName;
            ReplaceComponent(53, component);
            return this;
        }

        public Entity RemovePrefab() {
            return RemoveComponent(53);
        }

        /// <summary>
        /// Flag for slot 54 through rangedComponent.
        /// </summary>
        public bool isRanged {
            get { return HasComponent(54); }
            set {
                if (value != isRanged) {
                    if (value) {
                        AddComponent(54, rangedComponent);
                    } else {
                        RemoveComponent(54);
                    }
                }
            }
        }

        public Entity IsRanged(bool value) {
            isRanged = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 55 through rangedEnemyComponent.
        /// </summary>
        public bool isRangedEnemy {
            get { return HasComponent(55); }
            set {
                if (value != isRangedEnemy) {
                    if (value) {
                        AddComponent(55, rangedEnemyComponent);
                    } else {
                        RemoveComponent(55);
                    }
                }
            }
        }

        public Entity IsRangedEnemy(bool value) {
            isRangedEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 56, which holds an int health and a float regenerationRatio.
        /// </summary>
        public BrataRen.Bounzy.RegeneratorComponent regenerator { get { return (BrataRen.Bounzy.RegeneratorComponent)GetComponent(56); } }

        public bool hasRegenerator { get { return HasComponent(56); } }

        /// <summary>
        /// Sets both fields, then adds slot 56.
        /// </summary>
        public Entity AddRegenerator(int newHealth, float newRegenerationRatio) {
            var component = this.CreateComponent<BrataRen.Bounzy.RegeneratorComponent>(56);
            component.health = newHealth;
            component.regenerationRatio = newRegenerationRatio;
            return AddComponent(56, component);
        }

        /// <summary>
        /// Replaces slot 56 with a component holding the new health and ratio.
        /// </summary>
        public Entity ReplaceRegenerator(int newHealth, float newRegenerationRatio) {
            var component = this.CreateComponent<BrataRen.Bounzy.RegeneratorComponent>(56);
            component.health = newHealth;
            component.regenerationRatio = newRegenerationRatio;
            ReplaceComponent(56, component);
            return this;
        }

        public Entity RemoveRegenerator() {
            return RemoveComponent(56);
        }

        /// <summary>
        /// Flag for slot 57 via regeneratorEnemyComponent.
        /// </summary>
        public bool isRegeneratorEnemy {
            get { return HasComponent(57); }
            set {
                if (value != isRegeneratorEnemy) {
                    if (value) {
                        AddComponent(57, regeneratorEnemyComponent);
                    } else {
                        RemoveComponent(57);
                    }
                }
            }
        }

        public Entity IsRegeneratorEnemy(bool value) {
            isRegeneratorEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 58, which holds a Vector3 value.
        /// </summary>
        public BrataRen.Bounzy.ScaleComponent scale { get { return (BrataRen.Bounzy.ScaleComponent)GetComponent(58); } }

        public bool hasScale { get { return HasComponent(58); } }

        /// <summary>
        /// Adds slot 58 with the scale vector.
        /// </summary>
        public Entity AddScale(UnityEngine.Vector3 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.ScaleComponent>(58);
            component.value = newValue;
            return AddComponent(58, component);
        }

        /// <summary>
        /// Replaces slot 58 with a new or pooled instance.
        /// </summary>
        public Entity ReplaceScale(UnityEngine.Vector3 newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.ScaleComponent>(58);
            component.value = newValue;
            ReplaceComponent(58, component);
            return this;
        }

        public Entity RemoveScale() {
            return RemoveComponent(58);
        }

        /// <summary>
        /// Casts slot 59, whose field is named score.
        /// </summary>
        public BrataRen.Bounzy.ScoreComponent score { get { return (BrataRen.Bounzy.ScoreComponent)GetComponent(59); } }

        public bool hasScore { get { return HasComponent(59); } }

        /// <summary>
        /// Adds slot 59 with score set.
        /// </summary>
        public Entity AddScore(int newScore) {
            var component = this.CreateComponent<BrataRen.Bounzy.ScoreComponent>(59);
            component.score = newScore;
            return AddComponent(59, component);
        }

        /// <summary>
        /// Replaces slot 59 with a component carrying newScore.
        /// </summary>
        public Entity ReplaceScore(int newScore) {
            var component = this.CreateComponent<BrataRen.Bounzy.ScoreComponent>(59);
            component.score = newScore;
            ReplaceComponent(59, component);
            return this;
        }

        public Entity RemoveScore() {
            return RemoveComponent(59);
        }

        /// <summary>
        /// Flag for slot 60 through shieldComponent.
        /// </summary>
        public bool isShield {
            get { return HasComponent(60); }
            set {
                if (value != isShield) {
                    if (value) {
                        AddComponent(60, shieldComponent);
                    } else {
                        RemoveComponent(60);
                    }
                }
            }
        }

        public Entity IsShield(bool value) {
            isShield = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 61 through shieldedEnemyComponent.
        /// </summary>
        public bool isShieldedEnemy {
            get { return HasComponent(61); }
            set {
                if (value != isShieldedEnemy) {
                    if (value) {
                        AddComponent(61, shieldedEnemyComponent);
                    } else {
                        RemoveComponent(61);
                    }
                }
            }
        }

        public Entity IsShieldedEnemy(bool value) {
            isShieldedEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 62 and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.SpawnAmountComponent spawnAmount { get { return (BrataRen.Bounzy.SpawnAmountComponent)GetComponent(62); } }

        public bool hasSpawnAmount { get { return HasComponent(62); } }

        /// <summary>
        /// Adds slot 62 with the amount.
        /// </summary>
        public Entity AddSpawnAmount(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.SpawnAmountComponent>(62);
            component.value = newValue;
            return AddComponent(62, component);
        }

        /// <summary>
        /// Replaces slot 62 with a component holding newValue.
        /// </summary>
        public Entity ReplaceSpawnAmount(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.SpawnAmountComponent>(62);
            component.value = newValue;
            ReplaceComponent(62, component);
            return this;
        }

        public Entity RemoveSpawnAmount() {
            return RemoveComponent(62);
        }

        /// <summary>
        /// Flag for slot 63 through spawnLaneComponent.
        /// </summary>
        public bool isSpawnLane {
            get { return HasComponent(63); }
            set {
                if (value != isSpawnLane) {
                    if (value) {
                        AddComponent(63, spawnLaneComponent);
                    } else {
                        RemoveComponent(63);
                    }
                }
            }
        }

        public Entity IsSpawnLane(bool value) {
            isSpawnLane = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 64 through specialEnemyComponent.
        /// </summary>
        public bool isSpecialEnemy {
            get { return HasComponent(64); }
            set {
                if (value != isSpecialEnemy) {
                    if (value) {
                        AddComponent(64, specialEnemyComponent);
                    } else {
                        RemoveComponent(64);
                    }
                }
            }
        }

        public Entity IsSpecialEnemy(bool value) {
            isSpecialEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 65, which holds an int ratio.
        /// </summary>
        public BrataRen.Bounzy.SpecialEnemySpawnRatioComponent specialEnemySpawnRatio { get { return (BrataRen.Bounzy.SpecialEnemySpawnRatioComponent)GetComponent(65); } }

        public bool hasSpecialEnemySpawnRatio { get { return HasComponent(65); } }

        /// <summary>
        /// Adds slot 65 with ratio set.
        /// </summary>
        public Entity AddSpecialEnemySpawnRatio(int newRatio) {
            var component = this.CreateComponent<BrataRen.Bounzy.SpecialEnemySpawnRatioComponent>(65);
            component.ratio = newRatio;
            return AddComponent(65, component);
        }

        /// <summary>
        /// Replaces slot 65 with a component carrying newRatio.
        /// </summary>
        public Entity ReplaceSpecialEnemySpawnRatio(int newRatio) {
            var component = this.CreateComponent<BrataRen.Bounzy.SpecialEnemySpawnRatioComponent>(65);
            component.ratio = newRatio;
            ReplaceComponent(65, component);
            return this;
        }

        public Entity RemoveSpecialEnemySpawnRatio() {
            return RemoveComponent(65);
        }

        /// <summary>
        /// Casts slot 66 and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.SpeedComponent speed { get { return (BrataRen.Bounzy.SpeedComponent)GetComponent(66); } }

        public bool hasSpeed { get { return HasComponent(66); } }

        /// <summary>
        /// Adds slot 66 with the given value.
        /// </summary>
        public Entity AddSpeed(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.SpeedComponent>(66);
            component.value = newValue;
            return AddComponent(66, component);
        }

        /// <summary>
        /// Replaces slot 66 with a new or pooled instance holding newValue.
        /// </summary>
        public Entity ReplaceSpeed(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.SpeedComponent>(66);
            component.value = newValue;
            ReplaceComponent(66, component);
            return this;
        }

        public Entity RemoveSpeed() {
            return RemoveComponent(66);
        }

        /// <summary>
        /// Flag for slot 67 through stormcallerHeroComponent.
        /// </summary>
        public bool isStormcallerHero {
            get { return HasComponent(67); }
            set {
                if (value != isStormcallerHero) {
                    if (value) {
                        AddComponent(67, stormcallerHeroComponent);
                    } else {
                        RemoveComponent(67);
                    }
                }
            }
        }

        public Entity IsStormcallerHero(bool value) {
            isStormcallerHero = value;
            return this;
        }

        /// <summary>
        /// Flag for slot 68, the last flag slot, through strongEnemyComponent.
        /// </summary>
        public bool isStrongEnemy {
            get { return HasComponent(68); }
            set {
                if (value != isStrongEnemy) {
                    if (value) {
                        AddComponent(68, strongEnemyComponent);
                    } else {
                        RemoveComponent(68);
                    }
                }
            }
        }

        public Entity IsStrongEnemy(bool value) {
            isStrongEnemy = value;
            return this;
        }

        /// <summary>
        /// Casts slot 69, which holds an id string.
        /// </summary>
        public BrataRen.Bounzy.TutorialComponent tutorial { get { return (BrataRen.Bounzy.TutorialComponent)GetComponent(69); } }

        public bool hasTutorial { get { return HasComponent(69); } }

        /// <summary>
        /// Adds slot 69 with id set.
        /// </summary>
        public Entity AddTutorial(string newId) {
            var component = this.CreateComponent<BrataRen.Bounzy.TutorialComponent>(69);
            component.id = newId;
            return AddComponent(69, component);
        }

        /// <summary>
        /// Replaces slot 69 with a component carrying newId.
        /// </summary>
        public Entity ReplaceTutorial(string newId) {
            var component = this.CreateComponent<BrataRen.Bounzy.TutorialComponent>(69);
            component.id = newId;
            ReplaceComponent(69, component);
            return this;
        }

        public Entity RemoveTutorial() {
            return RemoveComponent(69);
        }

        /// <summary>
        /// Casts slot 70, whose data is the UnitData that was passed in.
        /// </summary>
        public BrataRen.Bounzy.UnitComponent unit { get { return (BrataRen.Bounzy.UnitComponent)GetComponent(70); } }

        public bool hasUnit { get { return HasComponent(70); } }

        /// <summary>
        /// Adds slot 70 with data set.
        /// </summary>
        public Entity AddUnit(BrataRen.Bounzy.UnitData newData) {
            var component = this.CreateComponent<BrataRen.Bounzy.UnitComponent>(70);
            component.data = newData;
            return AddComponent(70, component);
        }

        /// <summary>
        /// Replaces slot 70 with a component holding newData.
        /// </summary>
        public Entity ReplaceUnit(BrataRen.Bounzy.UnitData newData) {
            var component = this.CreateComponent<BrataRen.Bounzy.UnitComponent>(70);
            component.data = newData;
            ReplaceComponent(70, component);
            return this;
        }

        public Entity RemoveUnit() {
            return RemoveComponent(70);
        }

        /// <summary>
        /// Casts slot 71, whose controller is an IViewController reference.
        /// </summary>
        public BrataRen.Bounzy.ViewComponent view { get { return (BrataRen.Bounzy.ViewComponent)GetComponent(71); } }

        public bool hasView { get { return HasComponent(71); } }

        /// <summary>
        /// Adds slot 71 holding the controller reference.
        /// </summary>
        public Entity AddView(BrataRen.Bounzy.IViewController newController) {
            var component = this.CreateComponent<BrataRen.Bounzy.ViewComponent>(71);
            component.controller = newController;
            return AddComponent(71, component);
        }

        /// <summary>
        /// Replaces slot 71. The previous component, and with it the previous controller reference,
        /// goes onto the slot 71 stack until it is reused.
        /// </summary>
        public Entity ReplaceView(BrataRen.Bounzy.IViewController newController) {
            var component = this.CreateComponent<BrataRen.Bounzy.ViewComponent>(71);
            component.controller = newController;
            ReplaceComponent(71, component);
            return this;
        }

        public Entity RemoveView() {
            return RemoveComponent(71);
        }

        /// <summary>
        /// Casts slot 72, the highest slot these accessors use, and exposes an int value.
        /// </summary>
        public BrataRen.Bounzy.WaveComponent wave { get { return (BrataRen.Bounzy.WaveComponent)GetComponent(72); } }

        public bool hasWave { get { return HasComponent(72); } }

        /// <summary>
        /// Adds slot 72 with the given value.
        /// </summary>
        public Entity AddWave(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.WaveComponent>(72);
            component.value = newValue;
            return AddComponent(72, component);
        }

        /// <summary>
        /// Replaces slot 72 with a component holding newValue.
        /// </summary>
        public Entity ReplaceWave(int newValue) {
            var component = this.CreateComponent<BrataRen.Bounzy.WaveComponent>(72);
            component.value = newValue;
            ReplaceComponent(72, component);
            return this;
        }

        public Entity RemoveWave() {
            return RemoveComponent(72);
        }

        /// <summary>
        /// One instance per flag type, created once and shared by every entity whose flag is set,
        /// so all such slots point at the same object.
        /// </summary>
        static readonly BrataRen.Bounzy.AttackFastForwardComponent attackFastForwardComponent = new BrataRen.Bounzy.AttackFastForwardComponent();
        static readonly BrataRen.Bounzy.AttackStartComponent attackStartComponent = new BrataRen.Bounzy.AttackStartComponent();
        static readonly BrataRen.Bounzy.BossEnemyComponent bossEnemyComponent = new BrataRen.Bounzy.BossEnemyComponent();
        static readonly BrataRen.Bounzy.BossLaneComponent bossLaneComponent = new BrataRen.Bounzy.BossLaneComponent();
        static readonly BrataRen.Bounzy.ChestComponent chestComponent = new BrataRen.Bounzy.ChestComponent();
        static readonly BrataRen.Bounzy.ChestLaneComponent chestLaneComponent = new BrataRen.Bounzy.ChestLaneComponent();
        static readonly BrataRen.Bounzy.CommanderComponent commanderComponent = new BrataRen.Bounzy.CommanderComponent();
        static readonly BrataRen.Bounzy.DeadComponent deadComponent = new BrataRen.Bounzy.DeadComponent();
        static readonly BrataRen.Bounzy.DjinnComponent djinnComponent = new BrataRen.Bounzy.DjinnComponent();
        static readonly BrataRen.Bounzy.DjinnEnemyComponent djinnEnemyComponent = new BrataRen.Bounzy.DjinnEnemyComponent();
        static readonly BrataRen.Bounzy.EnemyWarningComponent enemyWarningComponent = new BrataRen.Bounzy.EnemyWarningComponent();
        static readonly BrataRen.Bounzy.FastEnemyComponent fastEnemyComponent = new BrataRen.Bounzy.FastEnemyComponent();
        static readonly BrataRen.Bounzy.FastForwardComponent fastForwardComponent = new BrataRen.Bounzy.FastForwardComponent();
        static readonly BrataRen.Bounzy.FastLaneComponent fastLaneComponent = new BrataRen.Bounzy.FastLaneComponent();
        static readonly BrataRen.Bounzy.GhostEnemyComponent ghostEnemyComponent = new BrataRen.Bounzy.GhostEnemyComponent();
        static readonly BrataRen.Bounzy.HitWallComponent hitWallComponent = new BrataRen.Bounzy.HitWallComponent();
        /// <summary>
        /// Shared like the rest: the input-destroy flag on any entity refers to this single object.
        /// </summary>
        static readonly BrataRen.Bounzy.InputDestroyComponent inputDestroyComponent = new BrataRen.Bounzy.InputDestroyComponent();
        static readonly BrataRen.Bounzy.InsideGameAreaComponent insideGameAreaComponent = new BrataRen.Bounzy.InsideGameAreaComponent();
        static readonly BrataRen.Bounzy.JuggernautTouchedComponent juggernautTouchedComponent = new BrataRen.Bounzy.JuggernautTouchedComponent();
        static readonly BrataRen.Bounzy.LastUnitComponent lastUnitComponent = new BrataRen.Bounzy.LastUnitComponent();
        static readonly BrataRen.Bounzy.LastUnitSpawnedComponent lastUnitSpawnedComponent = new BrataRen.Bounzy.LastUnitSpawnedComponent();
        static readonly BrataRen.Bounzy.LightningStrikePowerUpComponent lightningStrikePowerUpComponent = new BrataRen.Bounzy.LightningStrikePowerUpComponent();
        static readonly BrataRen.Bounzy.MeteorStrikePowerUpComponent meteorStrikePowerUpComponent = new BrataRen.Bounzy.MeteorStrikePowerUpComponent();
        static readonly BrataRen.Bounzy.NewSpawnedEnemyComponent newSpawnedEnemyComponent = new BrataRen.Bounzy.NewSpawnedEnemyComponent();
        static readonly BrataRen.Bounzy.OnGUIComponent onGUIComponent = new BrataRen.Bounzy.OnGUIComponent();
        static readonly BrataRen.Bounzy.RangedComponent rangedComponent = new BrataRen.Bounzy.RangedComponent();
        static readonly BrataRen.Bounzy.RangedEnemyComponent rangedEnemyComponent = new BrataRen.Bounzy.RangedEnemyComponent();
        static readonly BrataRen.Bounzy.RegeneratorEnemyComponent regeneratorEnemyComponent = new BrataRen.Bounzy.RegeneratorEnemyComponent();
        static readonly BrataRen.Bounzy.ShieldComponent shieldComponent = new BrataRen.Bounzy.ShieldComponent();
        static readonly BrataRen.Bounzy.ShieldedEnemyComponent shieldedEnemyComponent = new BrataRen.Bounzy.ShieldedEnemyComponent();
        static readonly BrataRen.Bounzy.SpawnLaneComponent spawnLaneComponent = new BrataRen.Bounzy.SpawnLaneComponent();
        static readonly BrataRen.Bounzy.SpecialEnemyComponent specialEnemyComponent = new BrataRen.Bounzy.SpecialEnemyComponent();
        static readonly BrataRen.Bounzy.StormcallerHeroComponent stormcallerHeroComponent = new BrataRen.Bounzy.StormcallerHeroComponent();
        static readonly BrataRen.Bounzy.StrongEnemyComponent strongEnemyComponent = new BrataRen.Bounzy.StrongEnemyComponent();

    }

}
