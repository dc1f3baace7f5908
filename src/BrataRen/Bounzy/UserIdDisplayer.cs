/*
 * Shows the user ID from the user service in a text object that a hidden tap gesture turns on and
 * off. isDisplayed starts false, so the first gesture activates the text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class UserIdDisplayer : MonoBehaviour
    {
        [SerializeField]
        private Text userId;

        bool isDisplayed;
        float previousTap;
        float lastTap;
        int tapCount;

        void Start()
        {
            userId.text = GameServices.GetUserService().GetUserID();
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                lastTap = Time.time;
                // A tap counts only if it comes within 0.2 s of the previous tap and lands in the
                // corner. The first tap sets the baseline, so eight counted taps (nine in all)
                // bring tapCount to 8 and toggle.
                if (lastTap - previousTap < 0.2f && IsOnRightCorner(Input.mousePosition))
                {
                    tapCount++;
                    if (tapCount > 7)
                    {
                        Toggle();
                        tapCount = 0;
                    }
                }
                else
                {
                    tapCount = 0;
                }
                previousTap = lastTap;
            }
        }

        private void Toggle()
        {
            isDisplayed = !isDisplayed;
            userId.gameObject.SetActive(isDisplayed);
        }

        private bool IsOnRightCorner(Vector2 position)
        {
            // Mouse positions start at the bottom-left, so this is the bottom-right square of 100
            // by 100 pixels.
            return position.y < 100 && position.x > Screen.width - 100;
        }
    }
}
