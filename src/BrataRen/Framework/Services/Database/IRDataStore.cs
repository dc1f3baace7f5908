/*
 * Typed key-value lookups in which each getter takes a default, def, and HasKey tests whether a
 * key is present.
 */
namespace BrataRen.Framework.Services.Database
{
    public interface IRDataStore
    {
        bool HasKey(string key);

        float GetFloat(string key, float def);

        long GetLong(string key, long def);

        int GetInt(string key, int def);

        string GetString(string key, string def);

        bool GetBool(string key, bool def);
    }

}
