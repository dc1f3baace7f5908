/*
 * Typed key-value writes whose optional flush flag defaults to false. Alongside the setters are
 * calls to remove one key, delete all keys, persist pending data and list the stored keys.
 */
namespace BrataRen.Framework.Services.Database
{
    public interface IWDataStore
    {

        void SetFloat(string key, float valueToSet, bool flush = false);

        void SetLong(string key, long valueToSet, bool flush = false);

        void SetInt(string key, int valueToSet, bool flush = false);

        void SetString(string key, string valueToSet, bool flush = false);

        void SetBool(string key, bool valueToSet, bool flush = false);

        void Remove(string key);

        void DeleteAll();

        void PersistData();

        string[] GetKeys();
    }
}
