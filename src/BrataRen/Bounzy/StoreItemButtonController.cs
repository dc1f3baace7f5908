/*
 * A store pack button: shows the pack's amount, price and icon, and hands the pack to the click
 * handler when pressed.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class StoreItemButtonController : MonoBehaviour
    {
        public Button button;
        public TextMeshProUGUI amountText;
        public TextMeshProUGUI priceText;
        public Image icon;

        public void Initialize(StoreItem item, Action<StoreItem> onClick, int index)
        {
            amountText.text = item.amount;
            priceText.text = item.priceText;
            if (!string.IsNullOrEmpty(item.iconPath))
            {
                icon.sprite = Resources.Load<Sprite>(item.iconPath);
            }
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => onClick(item));
        }
    }
}
