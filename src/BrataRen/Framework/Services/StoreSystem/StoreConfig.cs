/*
 * Describes the store's products from the game's store items: every item sold for real money
 * becomes a Product with the item's id, price, diamonds and gold.
 */
using System.Collections.Generic;
using BrataRen.Bounzy;

namespace BrataRen.Framework.Services.StoreSystem
{
    public class StoreConfig
    {
        public StoreConfig()
        {
        }

        public StoreInfo LoadStoreInfo()
        {
            List<Product> products = new List<Product>();
            StoreItem[] items = StoreFactory.LoadAll();
            for (int i = 0; i < items.Length; i++)
            {
                if (!items[i].isIAP)
                {
                    continue;
                }
                Product product = new Product();
                product.id = items[i].id;
                product.defaultPrice = items[i].price;
                product.reward = items[i].diamonds;
                product.rewardGold = items[i].gold;
                products.Add(product);
            }
            StoreInfo info = new StoreInfo();
            info.products = products.ToArray();
            return info;
        }
    }
}
