/*
 * Downloads profile pictures from the Facebook Graph API and keeps them in an in-memory cache
 * keyed by Facebook Id. GetPicture answers a fresh cache hit synchronously. On a miss it starts a
 * GetPicture download coroutine, stores the texture when it arrives, then calls the success
 * callback. Expired entries are skipped on read but stay in the dictionary until a later
 * successful download overwrites them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrataRen.Framework.SceneAttach;
using UnityEngine;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    public class PictureImplementation
    {
        /// <summary>
        /// Keyed by the facebookId passed to GetPicture; entries are never removed.
        /// </summary>
        private readonly Dictionary<string, TextureCache> _pictureCache = new Dictionary<string, TextureCache>();
        /// <summary>
        /// Compared against the difference between two TimeUtils.GetTime values.
        /// </summary>
        private const long PICTURE_CACHE_EXPIRATION_DURATION = 3600L;

        public PictureImplementation()
        {

        }

        /// <summary>
        /// Requests each Id with no-op callbacks, so only the cache fill remains. Ids that are
        /// already fresh cause no download.
        /// </summary>
        public void WarmupCache(string[] facebookIds)
        {
            for (int i = 0; i < facebookIds.Length; ++i)
            {
                GetPicture(facebookIds[i], (Texture2D res) => { }, () => { });
            }
        }
        
        public void GetPicture(string facebookId, Action<Texture2D> successCallback, Action failureCallback)
        {
            // A second call for the same Id made before the first download finishes also misses
            // and starts another download.
            var cached = GetCached(facebookId);

            if (cached != null)
            {
                successCallback (cached.Texture);
            }
            else
            {
                new GetPicture(facebookId, (Texture2D picture) =>
                {
                    UpdateCache(facebookId, picture);
                    successCallback(picture);
                }, failureCallback);
            }
        }
        
        #region Cache

        /// <summary>
        /// An existing entry is updated in place, and its reset timestamp makes it fresh again.
        /// </summary>
        private void UpdateCache(string userId, Texture2D texture)
        {
            if (_pictureCache.ContainsKey(userId))
            {
                _pictureCache[userId].Texture = texture;
                _pictureCache[userId].Timestamp = TimeUtils.GetTime();
            }
            else
            {
                TextureCache cache = new TextureCache
                {
                    Texture = texture,
                    Timestamp = TimeUtils.GetTime()
                };

                _pictureCache.Add(userId, cache);
            }
        }

        private TextureCache GetCached(string userId)
        {
            TextureCache textureCache = null;

            if (_pictureCache.ContainsKey(userId) && IsStillValid(_pictureCache[userId]))
            {
                textureCache = _pictureCache[userId];
            }
            
            return textureCache;
        }

        private bool IsStillValid(TextureCache cachedTexture)
        {
            // Example: an entry stored at 1000 stays valid while GetTime() is below 4600.
            return TimeUtils.GetTime() - cachedTexture.Timestamp < PICTURE_CACHE_EXPIRATION_DURATION;
        }
        
        #endregion
        
        #region Internal class

        private class TextureCache
        {
            public Texture2D Texture;
            public long Timestamp;
        }

        #endregion
    }

    /// <summary>
    /// Fetches one picture in a coroutine attached through SceneAttachment; the constructor starts
    /// the request immediately.
    /// </summary>
    class GetPicture
    {
        private const int PIC_SIZE = 200;

        private readonly Action _failureCallback;
        private readonly Action<Texture2D> _successCallback;

        public GetPicture(string facebookId, Action<Texture2D> successCallback, Action failureCallback)
        {
            _successCallback = successCallback;
            _failureCallback = failureCallback;

            // Requests a 200 by 200 picture for the given Id.
            SceneAttachment.AttachCoroutine(WaitForPicture(new WWW("https://graph.facebook.com/" + facebookId + "/picture?width=" + PIC_SIZE + "&height=" + PIC_SIZE)));
        }
        
        private IEnumerator WaitForPicture(WWW www)
        {
            yield return www;
            
            // texture is null whenever the request reported an error.
            Texture2D texture = www.error == null ? www.texture : null;
            if (www.error != null)
            {
                _failureCallback();
            }
            else if (!!texture && texture.name == string.Empty && texture.height == 8 && texture.width == 8)
            {
                // An unnamed 8 by 8 texture counts as a failed download. It is destroyed, and
                // failure runs instead of success.
                UnityEngine.Object.Destroy(texture);
                _failureCallback();
            }
            else if (texture != null)
            {
                _successCallback(texture);
            }
            // Disposed only after whichever callback ran has returned.
            www.Dispose();
        }
    }
}
