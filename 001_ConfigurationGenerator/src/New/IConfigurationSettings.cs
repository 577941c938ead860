/*
 * Read-only generator settings: file paths for base, base extensions, collections, hardware and
 * lists, the configurator version, and a placeholder add-order flag.
 */
using System;

namespace Configuration.Generator.New
{
    public interface IConfigurationSettings
    {
        string BaseExtensionsPath { get; }
        string BasePath { get; }
        string CollectionsPath { get; }
        string HardwarePath { get; }
        string ListsPath { get; }
        Version ConfiguratorVersion { get; }
        bool ReversePlaceholderAddOrder{get;}
    }
}
