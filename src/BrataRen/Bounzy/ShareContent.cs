/*
 * One page of the share menu: the share text and the rendered picture, shown through an Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class ShareContent : MonoBehaviour
    {
        public Image image;

        private string text;
        private Texture2D texture;

        public string ID { get; set; }

        public void SetText(string text)
        {
            this.text = text;
        }

        public string GetText()
        {
            return text;
        }

        public void SetTexture(Texture2D texture)
        {
            this.texture = texture;
            if (image != null)
            {
                image.sprite = Util.CreateDefaultSpriteFromTexture(texture);
            }
        }

        public Texture2D GetTexture()
        {
            return texture;
        }
    }
}
