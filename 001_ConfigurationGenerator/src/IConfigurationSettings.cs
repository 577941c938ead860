/*
 * Contract for the source document locations, configurator version and inheritance switch that
 * ConfigurationProvider requires.
 */
using System;

namespace Configuration.Generator
{
    public interface IConfigurationSettings
    {
        string BaseExtensionsPath { get; set; }
        string BasePath { get; set; }
        string CollectionsPath { get; set; }
        string HardwarePath { get; set; }
        string ListsPath { get; set; }
        Version ConfiguratorVersion { get; set; }
        bool InheritanceEnabled { get; }
    }
}
