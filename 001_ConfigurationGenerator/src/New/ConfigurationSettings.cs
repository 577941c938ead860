/*
 * Holds the sources the configuration provider loads: five paths, which are used either as file
 * paths or as manifest resource names. It also holds the configurator version that filters
 * softwares and the flag for placeholder add order. The paths and the version can be changed after
 * construction.
 */
using System;
using Configuration.Generator.Old;

namespace Configuration.Generator.New
{
    public class ConfigurationSettings : IConfigurationSettings
    {
        public string BaseExtensionsPath { get; set; }

        public string BasePath { get; set; }

        public string CollectionsPath { get; set; }

        public string HardwarePath { get; set; }

        public string ListsPath { get; set; }

        public Version ConfiguratorVersion { get; set; }

        /// <summary>
        /// Get-only, so the add order is fixed once the object is built.
        /// </summary>
        public bool ReversePlaceholderAddOrder { get; }

        public ConfigurationSettings(string baseExtensionPath, string basePath, string collectionsPath,
            string hardwarePath, string listsPath, Version configuratorVersion, bool reversePlaceholderAddOrder)
        {
            BaseExtensionsPath = baseExtensionPath;
            BasePath = basePath;
            CollectionsPath = collectionsPath;
            HardwarePath = hardwarePath;
            ListsPath = listsPath;
            ConfiguratorVersion = configuratorVersion;
            ReversePlaceholderAddOrder = reversePlaceholderAddOrder;
        }
    }
}
