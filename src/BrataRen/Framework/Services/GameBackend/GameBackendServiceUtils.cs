/*
 * Static backend helpers that look up shared services through ServiceLocator and turn lookup
 * failures into a logged message plus a null result. The player ID comes from the local data
 * store, the user ID from the user service, and IsAvailable answers true unconditionally.
 */
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.UserService;
using BrataRen.Framework.Services.Database;
using System;

namespace BrataRen.Framework.Services.GameBackend
{
    /// <summary>
    /// Global utilities helper class.
    /// </summary>
    public static class GameBackendServiceUtils
    {
		//------------------------------------------------------------------------
		/// <summary>
		/// Gets the local database provider.
		/// </summary>
		/// <returns>The local database provider.</returns>
		public static IDataStore GetLocalDBProvider()
		{
            // Any exception from the lookup is logged and swallowed, so callers must test the
            // result for null.
            try
            {
                return ServiceLocator.Instance.GetService<IDataStore>();
            }
            catch (Exception ex)
            {
				GameBackendService.Log("Could not get local database provider. Error details: " + ex.Message);
            }
            return null;
		}

		//------------------------------------------------------------------------
        public static string GetGameSparksDeviceAuthPlayerID()
        {
			IDataStore localDBProvider = GetLocalDBProvider();
			if (localDBProvider == null)
			{
				GameBackendService.Log("Could not get GameSparks Devide Auth Player ID; because local DB Provider is null.");
				return null;
			}
			// Returns null both when the store is missing and when nothing is stored under the
			// key, since null is the default passed in.
			return localDBProvider.GetString("gamesparksPlayerID", null);
        }
		
		//------------------------------------------------------------------------
		public static string GetServogramUserID()
		{
            // The catch covers the whole chain, including an exception thrown by GetUserID itself.
            try
            {
                return (ServiceLocator.Instance.GetService<IUserService>()).GetUserID();
            }
            catch (Exception ex)
            {
				GameBackendService.Log("Could not get the Servogram User ID from the UserService. Error details: " + ex.Message);
            }
            return null;
		}

        //------------------------------------------------------------------------
        public static bool IsAvailable()
        {
            return true;
        }
    }
}
