/*
 * Settable profile of a social network user: backend and network IDs, network type, online and
 * invited flags, name, avatar URL and extra string data.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Social
{
    public interface ISocialUser
    {
        string Id { get; set; }
        string SocialNetworkUserId { get; set; }
        string SocialNetworkType { get; set; }
        bool IsOnline { get; set; }
        string Name { get; set; }
        string AvatarUrl { get; set; }
        bool IsInvited { get; set; }
        IDictionary<string, string> Data { get; set; }
    }
}
