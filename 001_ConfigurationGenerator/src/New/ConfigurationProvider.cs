/*
 * Turns five XML sources (base, base extensions, collections, lists and hardware) into device
 * configurations. The documents are loaded first, from files or from embedded resources.
 * InitializeExistingConfigurations then lists the available variations.
 * GetSupportedConfigurationVersion picks one of them for a device.
 * SetCurrentConfigurationByIdentity generates the XML for the chosen variation and deserializes it
 * into the current configuration, which Provide returns. UnSelectAllConfigurations clears it. All
 * of these share the loaded documents and the current configuration, so the loading step must come
 * before any generation.
 */
using Configuration.Generator.Old;
using Configuration.Generator.Shared.Container;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Xml.Linq;
using Jalterex.Functional;
using System.Xml.Serialization;
using Configuration.Generator.Helpers;
using Configuration.Generator.New.Extensions;
using Configuration.Generator.Old.Spec;
using Configuration.Generator.New.Factories;
using Configuration.Generator.New.Models;
using Configuration.Generator.Shared.Services;
using log4net;
using Unity;
using Key = System.Windows.Input.Key;

namespace Configuration.Generator.New
{
    using Configuration = Configuration.Generator.Shared.XmlModels.Configuration;

    public class ConfigurationProvider : IConfigurationProvider
    {
        private readonly IConfigurationSettings _configurationSettings;
        private readonly IBaseExtensionFactory _baseExtensionFactory;
        private readonly IConfigurationCompiler _configurationCompiler;
        private readonly IExtensionsService _extensionsService;
        private readonly Shared.IConfigurationVariationGenerator _configurationVariationGenerator;
        private XDocument _baseDoc;
        private XDocument _baseExtensionDoc;
        private XDocument _collectionsDoc;
        private XDocument _listsDoc;
        private XDocument _hardwareDoc;
        /// <summary>
        /// Set by SetCurrentConfigurationByIdentity and cleared by UnSelectAllConfigurations.
        /// Provide reports failure while it is null.
        /// </summary>
        private Configuration _currentConfiguration;

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public ObservableCollection<ExistingConfigurationVersion> ExistingConfigurationVersions { get; set; }

        public Version ConfiguratorVersion { get; set; }

        /// <summary>
        /// Stores only the extensions service. Settings, the compiler, the factories and
        /// ConfiguratorVersion stay unset with this constructor.
        /// </summary>
        public ConfigurationProvider(IExtensionsService extensionsService)
        {
            this._extensionsService = extensionsService;
        }

        /// <summary>
        /// Resolves the compiler, the base-extension factory, the extensions service and the
        /// variation generator from the static container. They must therefore be registered before
        /// this runs. A null settings object or a null configurator version throws
        /// ArgumentNullException.
        /// </summary>
        public ConfigurationProvider(IConfigurationSettings configurationSettings)
        {
            this._configurationSettings = configurationSettings ?? throw new ArgumentNullException(nameof(configurationSettings));

            this.ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>();

            this._configurationCompiler = DependencyFactory.Container.Resolve<IConfigurationCompiler>();
            this._baseExtensionFactory = DependencyFactory.Container.Resolve<IBaseExtensionFactory>();
            this._extensionsService = DependencyFactory.Container.Resolve<IExtensionsService>();
            this._configurationVariationGenerator = DependencyFactory.Container.Resolve<Shared.IConfigurationVariationGenerator>();

            this.ConfiguratorVersion = _configurationSettings.ConfiguratorVersion ?? throw new ArgumentNullException(nameof(ConfiguratorVersion));
        }

        /// <summary>
        /// Loads all five documents from file paths. A null path throws ArgumentNullException named
        /// after that setting, and documents loaded before it keep their new values.
        /// </summary>
        public void InitializeDocuments()
        {
            _baseDoc = XDocument.Load(_configurationSettings.BasePath ?? throw new ArgumentNullException(nameof(_configurationSettings.BasePath)));
            _baseExtensionDoc = XDocument.Load(_configurationSettings.BaseExtensionsPath ?? throw new ArgumentNullException(nameof(_configurationSettings.BaseExtensionsPath)));
            _collectionsDoc = XDocument.Load(_configurationSettings.CollectionsPath ?? throw new ArgumentNullException(nameof(_configurationSettings.CollectionsPath)));
            _listsDoc = XDocument.Load(_configurationSettings.ListsPath ?? throw new ArgumentNullException(nameof(_configurationSettings.ListsPath)));
            _hardwareDoc = XDocument.Load(_configurationSettings.HardwarePath ?? throw new ArgumentNullException(nameof(_configurationSettings.HardwarePath)));
        }

        /// <summary>
        /// Here the settings paths are used as manifest resource names in the loaded assembly.
        /// GetManifestResourceStream returns null for an unknown name, which becomes an
        /// ArgumentNullException for that setting. All streams are opened before parsing and are
        /// disposed when the block ends.
        /// </summary>
        public void InitializeDocumentsFromAssembly()
        {
            var assembly = Assembly.Load("Brand");
            using (var baseStream = assembly.GetManifestResourceStream(_configurationSettings.BasePath))
            using (var baseExtensionStream = assembly.GetManifestResourceStream(_configurationSettings.BaseExtensionsPath))
            using (var collectionsStream = assembly.GetManifestResourceStream(_configurationSettings.CollectionsPath))
            using (var listsStream = assembly.GetManifestResourceStream(_configurationSettings.ListsPath))
            using (var hardwareStream = assembly.GetManifestResourceStream(_configurationSettings.HardwarePath))
            {
                _baseDoc = XDocument.Load(baseStream ?? throw new ArgumentNullException(nameof(_configurationSettings.BasePath)));
                _baseExtensionDoc = XDocument.Load(baseExtensionStream ?? throw new ArgumentNullException(nameof(_configurationSettings.BaseExtensionsPath)));
                _collectionsDoc = XDocument.Load(collectionsStream ?? throw new ArgumentNullException(nameof(_configurationSettings.CollectionsPath)));
                _listsDoc = XDocument.Load(listsStream ?? throw new ArgumentNullException(nameof(_configurationSettings.ListsPath)));
                _hardwareDoc = XDocument.Load(hardwareStream ?? throw new ArgumentNullException(nameof(_configurationSettings.HardwarePath)));
            }
        }

        /// <summary>
        /// Works on a deep copy of the base document, so _baseDoc stays unchanged across calls. The
        /// softwares are filtered by software and configurator version. Their add and remove items
        /// are collected for this hardware and spec, placed, and pruned. Collections and lists are
        /// then added, placeholders and comments removed, and elements not matching the feature set
        /// dropped.
        /// </summary>
        public XDocument GenerateConfiguration(string hardwareVersion, string fmType, Version softwareVersion, IEnumerable<int> featureSet, int specId = 1)
        {
            var outputDocument = new XDocument(_baseDoc);

            var baseExtension = _baseExtensionFactory.BuildBaseExtension(_baseExtensionDoc.Root);
            var softwares = _configurationCompiler.FilterValidSoftwares(baseExtension.Softwares, softwareVersion, ConfiguratorVersion);
            var (addItems, removeItems) = _configurationCompiler.CollectAddRemoveItems(softwares, hardwareVersion, specId);
            var placeholderAddItems = _configurationCompiler.SimplifyAddItems(addItems, _configurationSettings.ReversePlaceholderAddOrder);
            // Only elements with a Guid attribute take part in adding and removing.
            var outputDocumentElements = outputDocument
                .Descendants()
                .Where(d => (string)d.Attribute("Guid") != null)
                .ToList();

            // New elements are appended before removal so that remove items can also target
            // elements that were just added.
            var elementsToAdd = _configurationCompiler.AddElements(outputDocumentElements, placeholderAddItems);
            outputDocumentElements.AddRange(elementsToAdd);
            _configurationCompiler.RemoveElements(outputDocumentElements, removeItems);

            _configurationCompiler.AddCollectionsAndLists(outputDocument.Root, _collectionsDoc.Root, _listsDoc.Root);
            _configurationCompiler.RemovePlaceholdersAndComments(outputDocument.Root);
            _configurationCompiler.RemoveElementsIfFeaturesDoNotMatch(outputDocument.Root, featureSet.ToList());

            // Header values come from the last filtered software. If no software passes the
            // filter, no header elements are written.
            var latestSoftware = softwares.LastOrDefault();
            if (latestSoftware != null)
                _configurationCompiler.AddHeaderElements(outputDocument.Root, softwareVersion.ToString(), latestSoftware.Title, latestSoftware.MinimumConfigurator.ToString(), hardwareVersion, fmType, specId);

            return outputDocument;
        }

        public Result<Configuration> Provide()
        {
            // While left Ctrl, Shift and Alt are all held, the current configuration is written to
            // Configuration.xml in the working directory, replacing any existing file. A failure
            // there is printed to the console and rethrown.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.LeftAlt))
            {
                try
                {
                    if (File.Exists("Configuration.xml"))
                    {
                        File.Delete("Configuration.xml");
                    }

                    FMB.Portation.FileStore.Instance.XmlSerialize(_currentConfiguration, "Configuration.xml");
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }

            if (_currentConfiguration == null)
            {
                return Result.Fail<Configuration>("Failed to parse configuration");
            }

            return Result.Ok(_currentConfiguration);
        }

        public void UnSelectAllConfigurations()
        {
            _currentConfiguration = null;
        }

        public Result<ExistingConfigurationVersion> SetCurrentConfigurationByIdentity(Guid identity, FeatureCollection deviceAvailableFeatures)
        {
            // An unknown identity is not reported as a failure. It sets an empty Configuration and
            // returns an empty version object.
            var selectedExistingConfigurationVersion = ExistingConfigurationVersions.FirstOrDefault(config => config.Identity == identity);
            if (selectedExistingConfigurationVersion == null)
            {
                _currentConfiguration = new Configuration();
                return Result.Ok(new ExistingConfigurationVersion());
            }

            // Version.Parse throws if the stored software version is malformed. Variations without
            // a key use spec 1.
            var newConfiguration = GenerateConfiguration
            (
                selectedExistingConfigurationVersion.HardwareVersion,
                selectedExistingConfigurationVersion.FmType,
                Version.Parse(selectedExistingConfigurationVersion.SoftwareVersion),
                deviceAvailableFeatures.GetFeatures(),
                selectedExistingConfigurationVersion.Key?.SpecId ?? 1
            );

            // The generated XDocument is read straight into the Configuration type, so its element
            // names must match that type's XML mapping.
            var serializer = new XmlSerializer(typeof(Configuration));
            _currentConfiguration = (Configuration)serializer.Deserialize(newConfiguration.CreateReader());

            return Result.Ok(selectedExistingConfigurationVersion);
        }

        public Result<ExistingConfigurationVersion> GetSupportedConfigurationVersion(string configurationVersion, string hardwareVersion, int specId)
        {
            // Spec ids of 1 or below skip the usage check. Higher ids fail when the extensions
            // service returns null for them.
            if (_extensionsService.CanUse(specId) == null && specId > 1)
            {
                return Result.Fail<ExistingConfigurationVersion>($"Device usage is restricted. Could not find spec Id: {specId}", Log);
            }

            if (string.IsNullOrEmpty(configurationVersion) || string.IsNullOrEmpty(hardwareVersion))
            {
                return Result.Fail<ExistingConfigurationVersion>("Device did not provide either lowest configuration version or it's hardware version.", Log);
            }

            // Spec 1 or below matches only keyless variations. Higher ids match only variations
            // whose key has the same SpecId. Hardware names must match exactly, case included.
            // Results are ordered newest software version first.
            var sortedConfigurations = ExistingConfigurationVersions
                .Where(specId <= 1 ?
                    (Func<ExistingConfigurationVersion, bool>)(configVersion =>
                        string.Equals(configVersion.HardwareVersion, hardwareVersion, StringComparison.Ordinal) &&
                        configVersion.Key == null)
                    : (configVersion =>
                        string.Equals(configVersion.HardwareVersion, hardwareVersion, StringComparison.Ordinal) &&
                        configVersion.Key?.SpecId == specId))
                .OrderByDescending(sc => Version.Parse(sc.SoftwareVersion));

            var configVersionToWrite = Version.Parse(configurationVersion).ZeroOutUndefinedNumbers();
            foreach (var configuration in sortedConfigurations)
            {
                if (Version.Parse(configuration.SoftwareVersion).ZeroOutUndefinedNumbers() <= configVersionToWrite)
                {
                    return Result.Ok(configuration);
                }
            }

            return Result.Fail<ExistingConfigurationVersion>("No supported configurations were found.", Log);
        }

        public void InitializeTransform()
        {
        }

        /// <summary>
        /// Needs the base-extension and hardware documents loaded. The collection is replaced with
        /// a new instance, not refilled, so code holding the old instance keeps the old list.
        /// </summary>
        public void InitializeExistingConfigurations(bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false)
        {
            using (var baseExtensionStream = new MemoryStream())
            using (var hardwaresStream = new MemoryStream())
            {
                _baseExtensionDoc.Save(baseExtensionStream);
                _hardwareDoc.Save(hardwaresStream);

                // Save leaves each stream at its end, so both are rewound for the generator to
                // read them from the start.
                baseExtensionStream.Seek(0, SeekOrigin.Begin);
                hardwaresStream.Seek(0, SeekOrigin.Begin);

                var configVariations = _configurationVariationGenerator.GenerateConfigurationVariations(baseExtensionStream, hardwaresStream, ConfiguratorVersion, denormalizeHardwares, allowUnauthorizedSpecs);
                ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>(configVariations);
                Log.Info($"Configuration variations generated: {ExistingConfigurationVersions.Count}");
            }
        }

        public void SetExistingConfigurationVersions(IEnumerable<ExistingConfigurationVersion> versions)
        {
            ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>(versions);
        }
    }
}
