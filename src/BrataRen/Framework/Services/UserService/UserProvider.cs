using UnityEngine;

using System;
using BrataRen.Framework.Services.Database;

namespace BrataRen.Framework.Services.UserService
{
    public class UserProvider : IUserService, IProvider, IHasOPDependency<IDataStore>
    {
        private const string USERSERVICE_USERID_KEY = "userService_UserId";

        private string userId;
        private bool started = false;
        private IDataStore provider;

        public void Awake()
        {
            
        }

        /// <summary>
        /// Starts Provider with local data.
        /// </summary>
        public void Start()
        {
            StartWithDataProvider();
            started = true;
        }

        public void Destroy()
        {
            
        }

        public void RegisterProvider(IDataStore i_provider)
        {
            this.provider = i_provider;
        }

        private void StartWithDataProvider()
        {
            if (provider != null)
            {
                if (provider.HasKey(USERSERVICE_USERID_KEY))
                {
                    userId = provider.GetString(USERSERVICE_USERID_KEY);
                    Debug.Log("[UserService] Read userId from database: " + userId);
                }

                if (string.IsNullOrEmpty(userId) || userId == "521214d453fe36d20ac094dec9916bbd")
                {
                    userId = GenerateUserId();
                }

                ((IWDataStore)provider).SetString(USERSERVICE_USERID_KEY, userId, true);
            }
        }

        #region Retrieving User data

        public string GetUserID()
        {
            if (string.IsNullOrEmpty(userId))
            {
                userId = GenerateUserId();
            }

            return userId;
        }

        public string GetIDFA()
        {
            #if UNITY_ANDROID
            return GetAndroidIDFA();
            #elif UNITY_IOS
            return GetiOSIDFA();
            #else
            return string.Empty;
            #endif
        }

        private string GetiOSIDFA()
        {
            return string.Empty;
        }

        private string GetAndroidIDFA()
        {
            try
            {
                AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject context = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

                AndroidJavaClass client = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
                AndroidJavaObject adInfo = client.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", context);

                var adId = adInfo.Call<string>("getId").ToString();
                bool trackingEnabled = adInfo.Call<bool>("isLimitAdTrackingEnabled");
                // Only return adId if both the ID is valid and the user has opted out of limiting ad tracking
                if (!trackingEnabled)
                {
                    return adId;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[UserProvider] Error getting Android IDFA: " + e.Message);
                return string.Empty;
            }

            return string.Empty;
        }

        private string GenerateUserId()
        {
            string userId = null;

            #if UNITY_ANDROID
            AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject context = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass cls_Utilities = new AndroidJavaClass("com.brataren.utilitylibrary.Utilities");
            userId = cls_Utilities.CallStatic<string>("GetAndroidID", context);
            #endif //UNITY_ANDROID
            
            if (userId == null || userId == string.Empty || userId == "cd9e459ea708a948d5c2f5a6ca8838cf")
            {
                userId = Guid.NewGuid().ToString();
            }

            userId = MD5Tool.CalculateMD5Hash(userId);
            Debug.Log("[UserService] Generated Id for user: " + userId);
            return userId;
        }

        #endregion
    }
}
