/*
 * Tints every sprite of an enemy visual with one colour.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class Painter : MonoBehaviour
    {
        public void Paint(Color color)
        {
            foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
            {
                spriteRenderer.color = color;
            }
        }
    }
}
