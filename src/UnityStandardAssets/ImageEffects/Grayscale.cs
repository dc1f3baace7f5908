/*
 * Camera image effect that renders the frame through a ramp texture, weighted by effectAmount. It
 * also runs three fades on a shared full-screen Image: a white flash, a fade to white that then
 * opens from black, and a fade out of black. Each fade starts only when the image is inactive, so
 * calls made while one runs are ignored. Each fade deactivates the image when its tween ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Color Adjustments/Grayscale")]
    public class Grayscale : ImageEffectBase
    {
        public Texture textureRamp;
        [Range(0.0f, 1f)]
        public float effectAmount = 0.0f;
        public Image GameOverImage;

        // Called by the camera to apply the image effect
        void OnRenderImage (RenderTexture source, RenderTexture destination) {
            material.SetTexture ("_RampTex", textureRamp);
            material.SetFloat("_EffectAmount", effectAmount);
            Graphics.Blit (source, destination, material);
        }

        public void TriggerFlash() {
            if (GameOverImage.gameObject.activeInHierarchy == false) {
                GameOverImage.gameObject.SetActive(true);
                // Set to alpha 0.8 at once, so the flash shows during the 0.1 s delay before
                // fading to 0 over one second.
                GameOverImage.color = new Color(1.0f, 1.0f, 1.0f, 0.8f);
                LeanTween.value(this.gameObject, (float value) =>  {
                    Color color = Color.white;
                    color.a = value;
                    GameOverImage.color = color;
                }, 0.8f, 0f, 1f).setDelay(0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
                    GameOverImage.gameObject.SetActive(false);
                });
            }
        }

        public void TriggerBlack() {
            if (GameOverImage.gameObject.activeInHierarchy == false) {
                GameOverImage.gameObject.SetActive(true);
                GameOverImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
                LeanTween.value(this.gameObject, (float value) =>  {
                    Color color = Color.white;
                    color.a = value;
                    GameOverImage.color = color;
                }, 0f, 1f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
                    // The image is deactivated first because OpenBlack starts only when it is
                    // inactive. The main camera must carry a Grayscale component for the next
                    // line.
                    GameOverImage.gameObject.SetActive(false);
                    OpenBlack();
                    Camera.main.GetComponent<Grayscale>().effectAmount = 0f;
                });
            }
        }

        public void OpenBlack() {
            if (GameOverImage.gameObject.activeInHierarchy == false) {
                GameOverImage.gameObject.SetActive(true);
                // Starts opaque black and fades to clear over half a second.
                GameOverImage.color = new Color(0.0f, 0.0f, 0.0f, 1f);
                LeanTween.value(this.gameObject, (float value) =>  {
                    Color color = Color.black;
                    color.a = value;
                    GameOverImage.color = color;
                }, 1f, 0, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
                    GameOverImage.gameObject.SetActive(false);
                });
            }
        }
    }
}
