/*
 * Builds XML device configurations from a set of source documents and keeps track of the
 * selectable configuration variants and the one currently chosen. One of the two Initialize
 * methods must run first to load the base, base-extension, collections, lists and hardware
 * documents into fields. GenerateConfiguration then merges a deep copy of the base document with
 * software-extension add and remove items. InitializeExistingConfigurations turns the
 * base-extension and hardware documents into the list of variants.
 * SetCurrentConfigurationByIdentity generates and deserializes a chosen variant into the shared
 * current configuration, which Provide returns and UnSelectAllConfigurations clears, while
 * GetSupportedConfigurationVersion picks a variant from a device's reported versions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Configuration.Generator.Extensions;
using Configuration.Generator.Factories;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Shared.XmlModels;
using Configuration.Generator.Spec;
using Configuration.Generator.Validation;
using FMB.Portation;
using log4net;
using Jalterex.Functional;
using Unity;

namespace Configuration.Generator
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        /// <summary>
        /// Logger named after the declaring type and resolved once for all instances; it is also
        /// handed to the Result.Fail calls below.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IConfigurationSettings _configurationSettings;
        private readonly IBaseExtensionFactory _baseExtensionFactory;
        private readonly IConfigurationCompiler _configurationCompiler;
        private readonly IExtensionsService _extensionsService;
        private readonly IConfigurationVariationGenerator _configurationVariationGenerator;
        private readonly IConfigurationParser _configurationParser;
        private readonly IConfigurationValidation _configurationValidation;

        /// <summary>
        /// Source documents filled by InitializeDocuments or InitializeDocumentsFromAssembly;
        /// _baseDoc itself is never edited, because GenerateConfiguration works on a copy.
        /// </summary>
        private XDocument _baseDoc;
        private XDocument _baseExtensionDoc;
        private XDocument _collectionsDoc;
        private XDocument _listsDoc;
        private XDocument _hardwareDoc;
        /// <summary>
        /// Configuration last produced by SetCurrentConfigurationByIdentity; null means nothing is
        /// selected and makes Provide fail.
        /// </summary>
        private Shared.XmlModels.Configuration _currentConfiguration;

        public ObservableCollection<ExistingConfigurationVersion> ExistingConfigurationVersions { get; set; }

        public Version ConfiguratorVersion { get; set; }

        /// <summary>
        /// Sets only the extensions service; the settings, the other collaborators,
        /// ExistingConfigurationVersions and ConfiguratorVersion stay null until assigned.
        /// </summary>
        public ConfigurationProvider(IExtensionsService extensionsService)
        {
            _extensionsService = extensionsService;
        }

        /// <summary>
        /// Creates <see cref="ConfigurationProvider"/>.
        /// </summary>
        /// <param name="configurationSettings">User injection to supply paths.</param>
        /// <param name="extensionsService">Gets device configuration extensions.</param>
        [InjectionConstructor]
        public ConfigurationProvider(
            IConfigurationSettings configurationSettings,
            IExtensionsService extensionsService,
            IBaseExtensionFactory baseExtensionFactory,
            IConfigurationCompiler configurationCompiler,
            IConfigurationVariationGenerator configurationVariationGenerator,
            IConfigurationParser configurationParser,
            IConfigurationValidation configurationValidation)
        {
            // The settings and their ConfiguratorVersion are required and throw
            // ArgumentNullException when missing; the other collaborators are stored without a
            // check.
            _configurationSettings = configurationSettings ?? throw new ArgumentNullException(nameof(configurationSettings));
            _extensionsService = extensionsService;
            _baseExtensionFactory = baseExtensionFactory;
            _configurationCompiler = configurationCompiler;
            _configurationVariationGenerator = configurationVariationGenerator;
            _configurationParser = configurationParser;
            _configurationValidation = configurationValidation;

            // Starts empty; InitializeExistingConfigurations and SetExistingConfigurationVersions
            // later replace this instance instead of filling it.
            ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>();
            ConfiguratorVersion = _configurationSettings.ConfiguratorVersion ??
                                 throw new ArgumentNullException(nameof(ConfiguratorVersion));
        }

        /// <summary>
        /// Gets all configuration documents to be processed.
        /// </summary>
        public void InitializeDocuments()
        {
            // Each path is checked just before its document loads, so a null path further down
            // throws after the earlier fields have already been replaced.
            _baseDoc = XDocument.Load(_configurationSettings.BasePath ??
                                        throw new ArgumentNullException(nameof(_configurationSettings.BasePath)));
            _baseExtensionDoc = XDocument.Load(_configurationSettings.BaseExtensionsPath ??
                                                 throw new ArgumentNullException(nameof(_configurationSettings.BaseExtensionsPath)));
            _collectionsDoc = XDocument.Load(_configurationSettings.CollectionsPath ??
                                               throw new ArgumentNullException(nameof(_configurationSettings.CollectionsPath)));
            _listsDoc = XDocument.Load(_configurationSettings.ListsPath ??
                                         throw new ArgumentNullException(nameof(_configurationSettings.ListsPath)));
            _hardwareDoc = XDocument.Load(_configurationSettings.HardwarePath ??
                                            throw new ArgumentNullException(nameof(_configurationSettings.HardwarePath)));
        }

        /// <summary>
        /// Gets all configuration documents from embedded resource to be processed.
        /// </summary>
        public void InitializeDocumentsFromAssembly()
        {
            // Loads an assembly by a fixed name; here the settings' path values serve as manifest
            // resource names inside it, not as file paths.
            var assembly = System.Reflection.Assembly.Load("Brand");

            // GetManifestResourceStream returns null for an unknown resource name, and the checks
            // below turn that into ArgumentNullException naming the matching setting. The using
            // blocks close every stream after loading, which leaves the documents usable because
            // XDocument.Load reads the whole stream.
            using (var baseStream = assembly.GetManifestResourceStream(_configurationSettings.BasePath))
            using (var baseExtensionStream = assembly.GetManifestResourceStream(_configurationSettings.BaseExtensionsPath))
            using (var collectionsStream = assembly.GetManifestResourceStream(_configurationSettings.CollectionsPath))
            using (var listsStream = assembly.GetManifestResourceStream(_configurationSettings.ListsPath))
            using (var hardwareStream = assembly.GetManifestResourceStream(_configurationSettings.HardwarePath))
            {
                _baseDoc = XDocument.Load(baseStream ??
                                          throw new ArgumentNullException(nameof(_configurationSettings.BasePath)));
                _baseExtensionDoc = XDocument.Load(baseExtensionStream ??
                                                   throw new ArgumentNullException(nameof(_configurationSettings.BaseExtensionsPath)));
                _collectionsDoc = XDocument.Load(collectionsStream ??
                                                 throw new ArgumentNullException(nameof(_configurationSettings.CollectionsPath)));
                _listsDoc = XDocument.Load(listsStream ??
                                           throw new ArgumentNullException(nameof(_configurationSettings.ListsPath)));
                _hardwareDoc = XDocument.Load(hardwareStream ??
                                              throw new ArgumentNullException(nameof(_configurationSettings.HardwarePath)));
            }
        }

        /// <summary>
        /// Needs the documents loaded first and returns a new document on each call. Softwares are
        /// filtered by the requested software version and the configurator version. Their add and
        /// remove items are applied to the Guid-carrying elements of the copy. Then collections and
        /// lists, placeholder and comment cleanup, feature filtering, header data and validation
        /// follow in that order. featureSet holds bit indexes as produced by
        /// FeatureCollection.GetFeatures.
        /// </summary>
        public XDocument GenerateConfiguration(string hardwareVersion, string fmType, Version softwareVersion, IEnumerable<int> featureSet, int specId = 1)
        {
            // The XDocument copy constructor makes a deep copy, so the edits below never touch
            // _baseDoc and repeated calls start from the same base.
            var workingCopy = new XDocument(_baseDoc);
            var baseExtension = _baseExtensionFactory.BuildBaseExtension(_baseExtensionDoc.Root);
            var validSoftwares = _configurationCompiler.FilterValidSoftwares(baseExtension.Softwares, softwareVersion, ConfiguratorVersion);

            ICollection<XElement> unionAddItems;
            ICollection<XElement> unionRemoveItems;
            // With inheritance on, the parser first expands the hardware version into
            // hardware–software pairs and items are collected per pair; otherwise they are
            // collected for the single given hardware version.
            if (_configurationSettings.InheritanceEnabled)
            {
                var hardwareSoftwarePairs = _configurationParser.ParseHardwareInheritanceHierarchy(validSoftwares, hardwareVersion).ToList();
                (unionAddItems, unionRemoveItems) = _configurationCompiler.CollectAddRemoveItems(hardwareSoftwarePairs, specId);
            }
            else
            {
                (unionAddItems, unionRemoveItems) = _configurationCompiler.CollectAddRemoveItems(validSoftwares, hardwareVersion, specId);
            }

            var addItems = _configurationCompiler.SimplifyAddItems(unionAddItems, true);
            // Casting a missing attribute to string gives null, so this keeps only elements with a
            // Guid attribute; this list is what AddElements and RemoveElements work on.
            var descendants = workingCopy.Descendants().Where(d => (string)d.Attribute("Guid") != null).ToList();

            // Place newly promoted items after other items, so that they would not overwrite new items specified in software extensions.
            var promotedItems = _configurationCompiler.AddElements(descendants, addItems);
            descendants.AddRange(promotedItems);
            // Removal runs after the add step and also sees the promoted elements, since they were
            // appended to the same list.
            _configurationCompiler.RemoveElements(descendants, unionRemoveItems);

            _configurationCompiler.AddCollectionsAndLists(workingCopy.Root, _collectionsDoc.Root, _listsDoc.Root);
            _configurationCompiler.RemovePlaceholdersAndComments(workingCopy.Root);
            // Runs after collections and lists are merged into the copy, so elements brought in
            // from those documents are filtered as well.
            _configurationCompiler.RemoveElementsIfFeaturesDoNotMatch(workingCopy.Root, featureSet.ToList());

            // The last entry of the filtered softwares supplies the title and minimum configurator
            // version for the header; when none passed the filter, no header elements are added.
            var latestValidSoftware = validSoftwares.LastOrDefault();
            if (latestValidSoftware != null)
            {
                _configurationCompiler.AddHeaderElements(
                    workingCopy.Root,
                    softwareVersion.ToString(),
                    latestValidSoftware.Title,
                    latestValidSoftware.MinimumConfigurator.ToString(),
                    hardwareVersion,
                    fmType,
                    specId);
            }

            // With ConfigurationValidation this throws InvalidConfigurationException on the first
            // non-string parameter that uses regex validation, so no document is returned in that
            // case.
            _configurationValidation.ValidateRegexByParameterType(workingCopy);

            return workingCopy;
        }

        /// <summary>
        /// Provides current configuration model.
        /// </summary>
        /// <returns>Returns configuration model or exception if configuration is not set.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Result<Shared.XmlModels.Configuration> Provide()
        {
            // Holding left Ctrl, left Shift and left Alt while this runs writes the current
            // configuration to Configuration.xml in the working directory, replacing any existing
            // file, even when nothing is selected. A failure is printed to the console and
            // rethrown, so no result is returned then.
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) && System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) && System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt))
            {
                try
                {
                    if (File.Exists("Configuration.xml"))
                    {
                        File.Delete("Configuration.xml");
                    }

                    FileStore.Instance.XmlSerialize(_currentConfiguration, "Configuration.xml");
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }

            // Before any selection or after UnSelectAllConfigurations this gives a failed result
            // rather than an exception.
            if (_currentConfiguration == null)
            {
                return Result.Fail<Shared.XmlModels.Configuration>("Failed to parse configuration");
            }

            return Result.Ok(_currentConfiguration);
        }

        /// <summary>
        /// Sets current configuration to null.
        /// </summary>
        public void UnSelectAllConfigurations()
        {
            _currentConfiguration = null;
        }

        /// <summary>
        /// Finds existing configuration by given identity, sets it as a current one and deserializes it for further use.
        /// </summary>
        public Result<ExistingConfigurationVersion> SetCurrentConfigurationByIdentity(Guid identity, FeatureCollection deviceAvailableFeatures)
        {
            // Matches on the Guid that each ExistingConfigurationVersion receives at construction.
            var selectedConfiguration = ExistingConfigurationVersions.FirstOrDefault(config => config.Identity == identity);
            // An unknown identity still succeeds: the current configuration becomes an empty model
            // and the returned version is a fresh instance that is not in
            // ExistingConfigurationVersions.
            if (selectedConfiguration == null)
            {
                _currentConfiguration = new Shared.XmlModels.Configuration();
                return Result.Ok(new ExistingConfigurationVersion());
            }

            // Variants without a Key use spec 1, and SoftwareVersion must parse as a Version or
            // Version.Parse throws. Features are passed as the indexes of the device's set bits,
            // e.g. a mask of binary 101 passes 0 and 2.
            var xdoc = GenerateConfiguration(selectedConfiguration.HardwareVersion, selectedConfiguration.FmType, Version.Parse(selectedConfiguration.SoftwareVersion), deviceAvailableFeatures.GetFeatures(), selectedConfiguration.Key?.SpecId ?? 1);

            var serializer = new XmlSerializer(typeof(Shared.XmlModels.Configuration));
            // The generated document is read back through XmlSerializer into the typed model, so
            // its root must match what that serializer expects for Configuration or Deserialize
            // throws.
            _currentConfiguration = (Shared.XmlModels.Configuration)serializer.Deserialize(xdoc.CreateReader());

            return Result.Ok(selectedConfiguration);
        }

        /// <summary>
        /// Gets next latest configuration if device's current configuration version is higher than the configurator offers.
        /// </summary>
        /// <param name="configurationVersion">Configuration version from device.</param>
        public Result<ExistingConfigurationVersion> GetSupportedConfigurationVersion(string configurationVersion, string hardwareVersion, int specId)
        {
            // Only specs above 1 are checked against the extensions service, and a null answer
            // fails the lookup; spec ids of 1 or lower skip this check.
            if (_extensionsService.CanUse(specId) == null && specId > 1)
            {
                return Result.Fail<ExistingConfigurationVersion>($"Device usage is restricted. Could not find spec Id: {specId}", Log);
            }

            if (string.IsNullOrEmpty(configurationVersion) || string.IsNullOrEmpty(hardwareVersion))
            {
                return Result.Fail<ExistingConfigurationVersion>("Device did not provide either lowest configuration version or it's hardware version.", Log);
            }

            // Spec 1 or lower selects keyless variants of the same hardware version, compared
            // ordinally and case-sensitively; higher specs select variants whose Key carries that
            // spec id. The newest software version comes first.
            var orderedExistingConfigurationVersions = (specId <= 1
                ? ExistingConfigurationVersions.Where(configVersion => string.Equals(configVersion.HardwareVersion, hardwareVersion, StringComparison.Ordinal) && configVersion.Key == null).ToList()
                : ExistingConfigurationVersions.Where(configVersion => string.Equals(configVersion.HardwareVersion, hardwareVersion, StringComparison.Ordinal) && configVersion.Key?.SpecId == specId).ToList()).OrderByDescending(sc => Version.Parse(sc.SoftwareVersion));
            // Undefined components become 0 on both sides, because Version stores a missing part
            // as -1 and would rank 1.2 below 1.2.0.0.
            var version = Version.Parse(configurationVersion).ZeroOutUndefinedNumbers();
            foreach (var configurationVersionToCompare in orderedExistingConfigurationVersions)
            {
                if (Version.Parse(configurationVersionToCompare.SoftwareVersion).ZeroOutUndefinedNumbers() <= version)
                {
                    return Result.Ok(configurationVersionToCompare);
                }
            }

            return Result.Fail<ExistingConfigurationVersion>("No supported configurations were found.", Log);
        }

        public void InitializeTransform()
        {
        }

        public void InitializeExistingConfigurations(bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false)
        {
            // The in-memory documents are saved to fresh streams for the variation generator. Save
            // leaves each position at the end, so the Seek calls rewind them; without that,
            // reading would start at the end of the data.
            using var baseExtensionStream = new MemoryStream();
            using var hardwareStream = new MemoryStream();
            _baseExtensionDoc.Save(baseExtensionStream);
            _hardwareDoc.Save(hardwareStream);
            baseExtensionStream.Seek(0, SeekOrigin.Begin);
            hardwareStream.Seek(0, SeekOrigin.Begin);
            var configVariations = _configurationVariationGenerator.GenerateConfigurationVariations(baseExtensionStream, hardwareStream, ConfiguratorVersion, denormalizeHardwares: denormalizeHardwares, allowUnauthorizedSpecs: allowUnauthorizedSpecs);
            // Replaces the collection instance rather than its contents, so code holding the
            // previous collection keeps the old list and gets no change notifications.
            ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>(configVariations);
            Log.Info($"Configuration variations generated: {ExistingConfigurationVersions.Count}");
        }

        public void SetExistingConfigurationVersions(IEnumerable<ExistingConfigurationVersion> versions)
        {
            // Copies the given sequence into a new collection, replacing the instance in the same
            // way.
            ExistingConfigurationVersions = new ObservableCollection<ExistingConfigurationVersion>(versions);
        }
    }
}
