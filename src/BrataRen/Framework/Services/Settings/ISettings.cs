/*
 * Settings provider keyed by a caller-chosen type, TSettingsType. It stores untyped values, reads
 * them back as an enum, an int or a bool, and notifies listeners per key. Its data store arrives
 * through RegisterProvider.
 */
using BrataRen.Framework.Services.Database;
using System;

namespace BrataRen.Framework.Services.Settings
{
    public interface ISettings<TSettingsType> : IProvider, IHasOPDependency<IDataStore>
    {
        void AddSettingsListener(TSettingsType type, Action listener);

        void RemoveSettingsListener(TSettingsType type, Action listener);

        void SetSetting(TSettingsType type,object value);
        
        T GetSettingEnum<T>(TSettingsType type);
        int GetSettingInt(TSettingsType type);
        bool GetSettingBool(TSettingsType type);
    }
}
