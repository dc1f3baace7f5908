/*
 * Loads the store packs from Data/store (a JSON array of StoreItem) and keeps the sale pack, the one
 * item of type sale, for the sale offer.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class StoreFactory
    {
        public static StoreItem SaleItem { get; private set; }

        public static string SaleItemId
        {
            get { return SaleItem.id; }
        }

        public static StoreItem[] LoadAll()
        {
            TextAsset storeJson = Resources.Load<TextAsset>("Data/store");
            StoreItem[] items = JsonConvert.DeserializeObject<StoreItem[]>(storeJson.text);
            SaleItem = Array.Find(items, item => item.type == PackType.sale);
            return items;
        }
    }
}
