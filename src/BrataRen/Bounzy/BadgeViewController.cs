/*
 * Shows a badge sprite and an optional rank number for a badge id, choosing the sprite through a
 * fixed mapping from id to index.
 */
namespace BrataRen.Bounzy
{
    using System.Collections.Generic;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class BadgeViewController : MonoBehaviour
    {

        [SerializeField]
        private List<Sprite> _badgeImages;
        [SerializeField]
        private TextMeshProUGUI Rank;

        private Image _badgeImage;

        /// <summary>
        /// Init clears the old sprite and rank first, so an id with no sprite leaves the image
        /// hidden and empty. The rank number shows only for ids 4 to 50.
        /// </summary>
        public void Init(int badgeId)
        {
            _badgeImage = GetComponent<Image>();
            _badgeImage.sprite = null;
            Rank.text = string.Empty;

            int badgeIndex = GetBadgeIndex(badgeId);
            if (badgeIndex > -1)
            {
                _badgeImage.enabled = true;
                _badgeImage.sprite = _badgeImages[badgeIndex];
            }
            else
            {
                _badgeImage.enabled = false;
            }

            if (badgeId > 3 && badgeId <= 50)
            {
                Rank.text = badgeId.ToString();
            }
            _badgeImage.SetNativeSize();
        }

        /// <summary>
        /// Ids 1-3 map to 0-2, 4-10 to 3, 11-50 to 4 and 51-55 to 5-9 (53 gives 7). Any other id
        /// maps to a negative index, so _badgeImages needs ten entries.
        /// </summary>
        private int GetBadgeIndex(int badgeId)
        {
            if (badgeId < 4)
            {
                return badgeId - 1;
            }
            if (badgeId < 11)
            {
                return 3;
            }
            if (badgeId <= 50)
            {
                return 4;
            }
            if (badgeId <= 55)
            {
                return badgeId - 50 + 4;
            }
            return -1;
        }
    }
}
