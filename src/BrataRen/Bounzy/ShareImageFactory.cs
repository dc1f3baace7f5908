/*
 * A ScriptableObject, loaded lazily from Resources, holds a list of share-image prefabs. Get
 * returns the entries whose runtime type is exactly T and whose MeetsRequirements passes.
 * ShareImage is the base: subclasses override Setup to fill their popup from a data dictionary,
 * and GetShareText localizes the serialized key through I2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BrataRen.Bounzy
{
    [CreateAssetMenu]
    public class ShareImageFactory : ScriptableObject
    {
        private static ShareImageFactory instance;

        public static ShareImageFactory Instance
        {
            get
            {
                // Loaded on first access; an asset named ShareImageFactory must exist in a
                // Resources folder.
                if (instance == null)
                {
                    instance = Resources.Load<ShareImageFactory>("ShareImageFactory");
                }

                return instance;
            }
        }

        [SerializeField]
        private List<ShareImage> shareImages = null;

        public List<ShareImage> Get<T>() where T : ShareImage
        {
            return shareImages.FindAll(obj =>
                   {
                       // The type must match exactly, so subclasses of T are excluded.
                       return obj.GetType() == typeof(T) && obj.MeetsRequirements();
                   });
        }
    }

    public class ShareImage : MonoBehaviour
    {
        [SerializeField]
        private string text = default;

		public bool hasLastWeek = default;

        public virtual void Setup(Dictionary<string, object> data)
        {

        }

        public virtual bool MeetsRequirements()
        {
            return true;
        }

        public virtual string GetShareText()
        {
            return I2.Loc.ScriptLocalization.Get(text);
        }
    }
}
