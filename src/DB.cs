/*
 * Key-value storage contract with typed getters that return the caller's default for a missing
 * key, an optional flush on each write, and change listeners per key.
 */
using BrataRen.Framework.Services;
using System;

public interface DB : IProvider
{
    bool HasKey(string key);

    /// <summary>
    /// flush defaults to false, so a write may wait for a later Flush call.
    /// </summary>
    void SetFloat(string key, float value, bool flush = false);

    float GetFloat(string key, float def);

    void SetLong(string key, long value, bool flush = false);

    long GetLong(string key, long def);

    void SetInt(string key, int value, bool flush = false);

    int GetInt(string key, int def);

    void SetString(string key, string value, bool flush = false);

    string GetString(string key, string def);

    void SetBool(string key, bool value, bool flush = false);

    bool GetBool(string key, bool def);

    void Remove(string key);

    void Flush();

    void AddKeyListener(string key, Action onChange);

    void RemoveKeyListener(string key, Action onChange);
}
