/*
 * Splits friends by whether or not they have the app installed.
 */
namespace BrataRen.Framework.Services.GameBackend.Social
{
    public enum FriendListType
    {
        INSTALLED,
        NOT_INSTALLED
    }
}
