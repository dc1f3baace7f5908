/*
 * Entitas reactive and initialize system for store purchases. Initialize and Execute run no
 * statements, the Buy and notification helpers are declared with empty bodies, and
 * OnItemPurchaseSuccess returns true for any product.
 */
using System.Collections.Generic;
using Entitas;
using BrataRen.Framework.Services;

namespace BrataRen.Bounzy
{
    public partial class StoreSystem : IReactiveSystem, IInitializeSystem
    {
        // No store component exists and nothing creates this system, so its trigger matches nothing.
        public TriggerOnEvent trigger { get { return default(TriggerOnEvent); } }

        #region IInitializeSystem implementation

        public void Initialize()
        {

        }
        #endregion

        #region IReactiveExecuteSystem implementation

        public void Execute(List<Entity> entities)
        {

        }
        #endregion

        void BuyItemChest(Entity entity)
        {

        }

        void BuyCoinPack(Entity entity)
        {

        }

        void BuyGemPack(Entity entity)
        {

        }

        void BuyItem(StoreItem item)
        {

        }

        /// <summary>
        /// Fully qualified because inside this namespace the name StoreSystem resolves to this
        /// class rather than to the framework service type that declares StoreError and Product.
        /// </summary>
        void OnItemPurchaseFailure(BrataRen.Framework.Services.StoreSystem.StoreError storeError)
        {

        }

        bool OnItemPurchaseSuccess(BrataRen.Framework.Services.StoreSystem.Product product)
        {
            return true;
        }

        void ShowNotEnoughGems(int requiredAmount)
        {

        }
    }
}
