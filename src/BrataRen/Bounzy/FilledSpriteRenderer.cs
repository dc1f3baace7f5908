/*
 * Shows a left-to-right clipped copy of a sprite. Awake makes a blank texture the size of the
 * sprite's rect and gives the renderer a new sprite built on it. Update recopies pixels whenever
 * fill moves away from the last applied value. Columns left of the cutoff come from the source
 * sprite; the rest are made transparent, and Apply uploads the result.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class FilledSpriteRenderer : MonoBehaviour {
		[Range(0f, 1f)]
		public float fill;
		public Sprite sprite;
		public SpriteRenderer renderer;

		private float lastFillValue;
		private Sprite filledSprite;


		private void Awake () {
			var w = (int) (sprite.rect.width);
			var h = (int) (sprite.rect.height);
			var filledTexture = new Texture2D(w, h, TextureFormat.ARGB32, false, true);
			filledSprite = Sprite.Create(filledTexture, new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 100f, 0, SpriteMeshType.Tight, Vector4.zero);
			renderer.sprite = filledSprite;
		}

		private void Update () {
			if (!Mathf.Approximately (fill, lastFillValue)) {
				Fill (fill);
			}
		}

		private void Fill (float amount) {
			var border = sprite.border;
			var width = (int) (sprite.rect.width);
			var height = (int) (sprite.rect.height);
			// Truncates toward zero. For example, a 100-pixel-wide rect with fill 0.257 gives
			// cutoff 25, so columns 0–24 are copied and columns 25–99 are cleared.
			var cutoff = (int) (width * fill);

			var startY = height;
			for (int x = 0; x < cutoff; x++)
			{
				for (int y = 0; y < startY; y++)
				{
					// Offsets by the rect origin so that a sprite packed inside a larger texture
					// reads only its own region.
					var color = sprite.texture.GetPixel((int) sprite.rect.x + x, (int) sprite.rect.y + y);
					filledSprite.texture.SetPixel(x, y, color);
				}
			}

			for (int x = cutoff; x < width; x++) {
				for (int y = 0; y < startY; y++) {
					filledSprite.texture.SetPixel(x, y, Color.clear);
				}
			}



			filledSprite.texture.Apply ();
			lastFillValue = amount;
		}



	}
}
