/*
 * Same counter as the legacy Text version, but drives a TextMeshProUGUI label and can also restart
 * every count from 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
 
public class AnimatedTextMesh : MonoBehaviour
{
         [SerializeField]
     private TextMeshProUGUI animatedText;
         private int targetValue;
         [SerializeField]
         private bool IsFromZero;
         [SerializeField]
         private bool IsFromOne;
         [SerializeField]
         private float animDuration = 1f;
 
         public void SetInt(int value)
         {
                   if (IsFromZero)
                            animatedText.text = "0";
                   // Applied after IsFromZero, so if both flags are set the count starts at 1.
                   if (IsFromOne)
                            animatedText.text = "1";
                   targetValue = value;
                   LeanTween.value(gameObject, int.Parse(animatedText.text), value, animDuration).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float val) =>
                   {
                            // Example: counting 2 to 5 writes 2, 3, 4, 5 and then stops; if a
                            // later SetInt sets targetValue to 1, this older tween's upward writes
                            // fail the second check.
                            if(value >= int.Parse(animatedText.text) && targetValue > int.Parse(animatedText.text))
                                     animatedText.text = ((int)val).ToString();
                            else if(value <= int.Parse(animatedText.text) && targetValue < int.Parse(animatedText.text))
                                     animatedText.text = ((int)val).ToString();
                   });
         }
         public void Cancel()
         {
                   // Stops every LeanTween on this GameObject, then shows targetValue so the label
                   // never rests on a partial value.
                   LeanTween.cancel(gameObject);
                   animatedText.text = targetValue.ToString();
         }
}
