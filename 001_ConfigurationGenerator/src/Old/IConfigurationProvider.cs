/*
 * Contract for a provider that loads configuration documents and keeps existing configuration
 * versions in an observable collection. It selects one as current by device identity, or looks one
 * up by configuration version, hardware version and spec id. Lookups return Result values.
 * Separate Initialize methods prepare the transform, the documents and the existing
 * configurations.
 */
using System;
using System.Collections.ObjectModel;
using Configuration.Generator.Old.Spec;
using Jalterex.Functional;

namespace Configuration.Generator.Old
{
    public interface IConfigurationProvider
    {
        Result<Shared.XmlModels.Configuration> Provide();
        void UnSelectAllConfigurations();
        /// <summary>
        /// Selection uses both the device identity and the features available on that device.
        /// </summary>
        Result<ExistingConfigurationVersion> SetCurrentConfigurationByIdentity(Guid deviceConfigurationIdentity , FeatureCollection deviceAvailableFeatures);

        Result<ExistingConfigurationVersion> GetSupportedConfigurationVersion(string infoConfigurationVersion , string infoHwVersion , int infoSpecId);
        
        System.Version ConfiguratorVersion { get; set; }
        ObservableCollection<ExistingConfigurationVersion> ExistingConfigurationVersions { get; }
        void InitializeTransform();
        void InitializeExistingConfigurations(bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false);
        void InitializeDocuments();
        void InitializeDocumentsFromAssembly();
    }
}
