/*
 * Keeps two saved flags that decide when to ask for a store review: a mark set by game code, and a
 * flag set once the request has been made. ShouldAskForReview is true only when the mark is set
 * and no request has been made. AskForReview sets the asked flag and clears the mark, so
 * ShouldAskForReview stays false while the asked flag remains set.
 */
namespace BrataRen.Bounzy
{
  public class ReviewRequestService : IReviewRequestService
  {
    const string REVIEW_REQUESTED_KEY = "reviewrequested";
    const string MARK_FOR_REVIEW_KEY = "markforreview";
    
    public void Awake()
    {
    }

    public void Start()
    {
    }

    public void Destroy()
    {
    }

    public void AskForReview()
    {
      NativeReviewRequest.RequestReview();
      GameServices.GetDB().SetBool(REVIEW_REQUESTED_KEY, true);
      GameServices.GetDB().SetBool(MARK_FOR_REVIEW_KEY, false);
    }

    public bool DidAskForReview()
    {
      return GameServices.GetDB().GetBool(REVIEW_REQUESTED_KEY, false);
    }

    public void MarkForReview()
    {
      GameServices.GetDB().SetBool(MARK_FOR_REVIEW_KEY, true);
    }

    public bool IsMarkedForReview()
    {
      return GameServices.GetDB().GetBool(MARK_FOR_REVIEW_KEY, false);
    }

    public bool ShouldAskForReview()
    {
      return IsMarkedForReview() && !DidAskForReview();
    }
  }
}
