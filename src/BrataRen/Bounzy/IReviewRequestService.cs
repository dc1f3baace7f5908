/*
 * Review prompt contract: mark for review, check whether to ask, ask, and record that it asked.
 */
using BrataRen.Framework.Services;
namespace BrataRen.Bounzy
{
    public interface IReviewRequestService : IProvider
    {
        void AskForReview();
        bool DidAskForReview();
        void MarkForReview();
        bool IsMarkedForReview();
        bool ShouldAskForReview();
    }
}
