using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.XmlModels;
using Jalterex.Functional;

namespace Configuration.Generator
{
    /// <summary>
    /// One of the Initialize methods must run before configurations are generated or variations are
    /// listed.
    /// </summary>
    public interface IConfigurationProvider
    {
        /// <summary>
        /// Replaced as a whole by the Initialize and Set methods rather than refilled.
        /// </summary>
        ObservableCollection<ExistingConfigurationVersion> ExistingConfigurationVersions { get; set; }
        Version ConfiguratorVersion { get; set; }

        /// <summary>
        /// Process configuration setup before startup initialization.
        /// </summary>
        void InitializeDocuments();

        /// <summary>
        /// Process configuration setup before startup initialization.
        /// </summary>
        void InitializeDocumentsFromAssembly();

        /// <summary>
        /// Creates XML configuration for current setup.
        /// </summary>
        /// <returns>Resulting XML configurator.</returns>
        XDocument GenerateConfiguration(string hardwareVersion, string fmType, Version softwareVersion, IEnumerable<int> featureSet, int specId = 1);

        /// <summary>
        /// Returns currently selected configuration.
        /// </summary>
        Result<Shared.XmlModels.Configuration> Provide();

        /// <summary>
        /// Unselects configuration.
        /// </summary>
        void UnSelectAllConfigurations();

        /// <summary>
        /// Find and set selected configuration.
        /// </summary>
        Result<ExistingConfigurationVersion> SetCurrentConfigurationByIdentity(Guid identity, FeatureCollection deviceAvailableFeatures);

        /// <summary>
        /// Finds supported configuration version by given device info.
        /// </summary>
        /// <param name="configurationVersion">Configuration version supported by device firmware.</param>
        /// <param name="hardwareVersion">Device hardware version.</param>
        Result<ExistingConfigurationVersion> GetSupportedConfigurationVersion(string configurationVersion, string hardwareVersion, int specId);

        /// <summary>
        /// Process all existing configuration variations.
        /// </summary>

        void InitializeExistingConfigurations(bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false);
        /// <summary>
        /// Replaces the variations list with the given ones.
        /// </summary>
        void SetExistingConfigurationVersions(IEnumerable<ExistingConfigurationVersion> versions);
    }
}
