/*
 * Holds one key and value pair of strings, both settable after construction.
 */
namespace SoldeTo.Settings
{
    internal class Setting
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public Setting(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}
