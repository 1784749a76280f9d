/*
 * Keeps key/value settings in an INI file under the user's application data folder, all in one
 * "General" section. A static constructor makes the folder and an empty file if they are missing,
 * then loads the file once into shared in-memory data. Retrieve reads from that data, and Store
 * changes it and then rewrites the whole file.
 */
using System;
using System.IO;
using System.Text;
using SoldeTo.Common;
using SoldeTo.Settings.Interfaces;
using IniParser;
using IniParser.Model;

namespace SoldeTo.Settings
{
    class LocalSettingRepository : ISettingRepository
    {
        private static readonly string directoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Velviren");
        private static readonly string configurationFilePath = Path.Combine(directoryPath, "custom_settings.ini");
        private const string DEFAULT_SECTION_NAME = "General";
        private static readonly FileIniDataParser fileIniDataParser = new FileIniDataParser();
        private static IniData iniData;

        /// <summary>
        /// Runs once before the class is first used. Creating the file first means that on the
        /// first run ReadFile parses an empty file.
        /// </summary>
        static LocalSettingRepository()
        {
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            if (!File.Exists(configurationFilePath))
            {
                File.CreateText(configurationFilePath).Dispose();
            }

            iniData = fileIniDataParser.ReadFile(configurationFilePath, new UTF8Encoding(false));
        }

        public Setting Retrieve(string settingKey)
        {
            // The file check only gates the lookup. Values come from the data loaded at startup,
            // not from a fresh read of the disk, and a missing section or key gives null.
            if (File.Exists(configurationFilePath))
            {
                var settingValue = iniData[DEFAULT_SECTION_NAME]?[settingKey];

                return settingValue == null ? null : new Setting(settingKey, settingValue);
            }

            return null;
        }

        public void Store(Setting setting)
        {
            if (!iniData.Sections.ContainsSection(DEFAULT_SECTION_NAME))
            {
                iniData.Sections.AddSection(DEFAULT_SECTION_NAME);
            }

            iniData[DEFAULT_SECTION_NAME][setting.Key] = setting.Value;

            try
            {
                // The file is written without a BOM. If the write throws, the exception is only
                // logged and the in-memory value stays changed, so later Retrieve calls still
                // return it.
                fileIniDataParser.WriteFile(configurationFilePath, iniData, new UTF8Encoding(false));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
