/*
 * A plain data record for a store pack: its id, display strings, price and currency, diamond and
 * gold rewards, pack type and IAP flag.
 */
using Prime31;
using UnityEngine;
using I2.Loc;
using BrataRen.Bounzy;

namespace BrataRen.Bounzy
{
    public class StoreItem
    {

        public string id;
        public string amount;
        public string contents;
        public string iconPath;

        public int price;
        public Currency priceCurrency;
        public string priceText;
        public int diamonds;
        public int gold;
        public int packID;

        public PackType type;

        public bool isIAP;

        public override string ToString()
        {
            // Only four fields are printed, and amount appears under the label Name.
            string text = "ID: " + id + "\nName: " + amount + "\nType: " + type + "\nPrice Text: " + priceText;
            return text;
        }
    }
}
