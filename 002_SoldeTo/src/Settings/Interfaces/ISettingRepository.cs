/*
 * Internal store for Setting objects, stored whole and retrieved by key.
 */
namespace SoldeTo.Settings.Interfaces
{
    internal interface ISettingRepository
    {
        void Store(Setting setting);
        Setting Retrieve(string settingKey);
    }
}
