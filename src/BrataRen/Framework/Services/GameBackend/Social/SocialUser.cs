/*
 * A social network user as the backend reports it. The backend ID and the social network user ID
 * start out the same, and Data starts empty.
 */
using System.Collections.Generic;

namespace BrataRen.Framework.Services.GameBackend.Social
{
    public class SocialUser : ISocialUser
    {
        public SocialUser(string id, string name, bool isOnline, string avatarUrl, bool isInvited)
        {
            Id = id;
            SocialNetworkUserId = id;
            Name = name;
            IsOnline = isOnline;
            AvatarUrl = avatarUrl;
            IsInvited = isInvited;
            Data = new Dictionary<string, string>();
        }

        public string Id { get; set; }
        public string SocialNetworkUserId { get; set; }
        public string SocialNetworkType { get; set; }
        public bool IsOnline { get; set; }
        public string Name { get; set; }
        public string AvatarUrl { get; set; }
        public bool IsInvited { get; set; }
        public IDictionary<string, string> Data { get; set; }
    }
}
