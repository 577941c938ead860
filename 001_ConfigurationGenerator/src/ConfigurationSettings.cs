/*
 * Holds the locations of the five source documents, the configurator version and the inheritance
 * switch that ConfigurationProvider reads, all taken from the constructor without checks.
 */
using System;

namespace Configuration.Generator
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
        /// Get-only, so inheritance is fixed at construction, while the paths and the version stay
        /// writable.
        /// </summary>
        public bool InheritanceEnabled { get; }

        /// <param name="configuratorVersion">Configurator version. AKA. Configurator_version</param>
        public ConfigurationSettings(string baseExtensionPath, string basePath, string collectionsPath, string hardwarePath, string listsPath, Version configuratorVersion, bool enableInheritance)
        {
            BaseExtensionsPath = baseExtensionPath;
            BasePath = basePath;
            CollectionsPath = collectionsPath;
            HardwarePath = hardwarePath;
            ListsPath = listsPath;
            ConfiguratorVersion = configuratorVersion;
            InheritanceEnabled = enableInheritance;
        }
    }
}
