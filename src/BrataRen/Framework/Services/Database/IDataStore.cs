/*
 * The full data store the services register: lifecycle, typed reads and writes, and key
 * listeners. The one-argument getters fall back to PlayerPrefs' own defaults: false, 0 and "".
 */
namespace BrataRen.Framework.Services.Database
{
    public interface IDataStore : IProvider, IRDataStore, IWDataStore, IListenable<object>
    {
        bool GetBool(string key) => GetBool(key, false);

        int GetInt(string key) => GetInt(key, 0);

        string GetString(string key) => GetString(key, string.Empty);
    }
}
