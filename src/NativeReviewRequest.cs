/*
 * Static hook called by ReviewRequestService when it asks the player for a store review.
 */
using UnityEngine;

public class NativeReviewRequest 
{
  public static void RequestReview()
  {
    if (Application.platform == RuntimePlatform.Android)
      Application.OpenURL("market://details?id=" + Application.identifier);
  }
}
