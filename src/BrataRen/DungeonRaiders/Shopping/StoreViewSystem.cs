using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.DungeonRaiders.Shopping
{
    public partial class StoreViewSystem : IReactiveSystem, IInitializeSystem
    {
        // No store component exists and nothing creates this system, so its trigger matches nothing.
        public TriggerOnEvent trigger { get { return default(TriggerOnEvent); } }

        public void Initialize()
        {
        }


        public void Execute(List<Entity> entities)
        {
        }
                
        public void OnItemsFetched(bool isSuccessful)
        {
        }

    }
}
