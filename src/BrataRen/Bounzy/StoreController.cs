/*
 * Scene-level store controller reached through a lazily cached static Instance. On Awake it loads
 * the pack and chest button prefabs from Resources, and Elements holds the parent RectTransforms
 * assigned in the inspector.
 */
using Entitas;
using System;
using UnityEngine;
namespace BrataRen.Bounzy
{
    public class StoreController : MonoBehaviour
    {
        static StoreController instance;
        public static StoreController Instance
        {
            get
            {
                // Unity's null check also treats a destroyed controller as null, so a later access
                // searches the scene again; if no controller exists, every access repeats the
                // search and returns null.
                if (instance == null)
                {
                    instance = FindObjectOfType<StoreController>();
                }
                return instance;
            }
        }

        [SerializeField] Elements _elements;

        GameObject _chestButtonPrefab;

        GameObject _packButtonPrefab;

        void Awake()
        {
            _packButtonPrefab=Resources.Load<GameObject>("UI/PackButton");
            _chestButtonPrefab=Resources.Load<GameObject>("UI/ChestButton");
        }
        public StoreItemButtonController CreateItemButton(StoreItem item)
        {
            GameObject storeObject=null;
            return storeObject.GetComponent<StoreItemButtonController>();
        }

        [System.Serializable]
        struct Elements
        {
            public RectTransform chestParent,coinPackParent,gemPackParent;
        }
    }
}
