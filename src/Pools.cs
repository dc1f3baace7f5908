// This game's generated Entitas code, as the code generator makes it beside the *ComponentIds and matchers: the Pools
// class (the game's five pools, made once for the whole app).
using System;

namespace Entitas {

    public partial class Pools {

        /// <summary>Made on first use; nothing in the game assigns it.</summary>
        public static Pools sharedInstance {
            // The getter makes an empty Pools on first read and keeps returning it; its five pool
            // fields stay null until SetAllPools is called on it.
            get {
                if (_sharedInstance == null) {
                    _sharedInstance = new Pools();
                }
                return _sharedInstance;
            }
            // Setting null makes the next read of sharedInstance create a fresh Pools, with no
            // pools in it yet.
            set { _sharedInstance = value; }
        }

        static Pools _sharedInstance;

        /// <summary>
        /// A new array is built on every read, always in the order common, game, input, meta, ui;
        /// before SetAllPools each entry is null.
        /// </summary>
        public Pool[] allPools { get { return new[] { common, game, input, meta, ui }; } }

        public Pool common;
        public Pool game;
        public Pool input;
        public Pool meta;
        public Pool ui;

        /// <summary>
        /// Each call makes five new pools and overwrites the fields, so code still holding an
        /// earlier Pool keeps the old one.
        /// </summary>
        public void SetAllPools() {
            common = CreateCommonPool();
            game = CreateGamePool();
            input = CreateInputPool();
            meta = CreateMetaPool();
            ui = CreateUiPool();
        }

        public static Pool CreateCommonPool() {
            // Each Create*Pool pairs a pool name with the arrays of the matching generated
            // *ComponentIds class, and its component count comes from that class's
            // TotalComponents.
            return CreatePool("Common", CommonComponentIds.TotalComponents, CommonComponentIds.componentNames, CommonComponentIds.componentTypes);
        }

        public static Pool CreateGamePool() {
            return CreatePool("Game", GameComponentIds.TotalComponents, GameComponentIds.componentNames, GameComponentIds.componentTypes);
        }

        public static Pool CreateInputPool() {
            return CreatePool("Input", InputComponentIds.TotalComponents, InputComponentIds.componentNames, InputComponentIds.componentTypes);
        }

        public static Pool CreateMetaPool() {
            return CreatePool("Meta", MetaComponentIds.TotalComponents, MetaComponentIds.componentNames, MetaComponentIds.componentTypes);
        }

        public static Pool CreateUiPool() {
            return CreatePool("Ui", UiComponentIds.TotalComponents, UiComponentIds.componentNames, UiComponentIds.componentTypes);
        }

        public static Pool CreatePool(string poolName, int totalComponents, string[] componentNames, Type[] componentTypes) {
            // The name and component names and types go into the PoolMetaData, and the pool is
            // sized by totalComponents.
            return new Pool(totalComponents, 0, new PoolMetaData(poolName, componentNames, componentTypes));
        }
    }
}
