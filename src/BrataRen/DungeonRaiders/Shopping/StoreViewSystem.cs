using System.Collections.Generic;
using ArabicSupport;
using DG.Tweening;
using Entitas;
using BrataRen.Bounzy.Components;
using BrataRen.Bounzy.Systems;
using BrataRen.Bounzy.UI;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.DungeonRaiders.Shopping
{
    public partial class StoreViewSystem : IReactiveSystem, IInitializeSystem
    {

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
