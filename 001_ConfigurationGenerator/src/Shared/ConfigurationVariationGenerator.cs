using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Configuration.Generator.Interpreters;
using Configuration.Generator.Shared.Filters;
using Configuration.Generator.Shared.Mappers;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared
{
    /// <summary>
    /// Lists one configuration version per software and hardware, and one per spec that may be
    /// used, from the base extensions and hardware documents.
    /// </summary>
    public class ConfigurationVariationGenerator : IConfigurationVariationGenerator
    {
        private readonly IHardwareConfigurationProvider _hardwareConfigurationProvider;
        private readonly IConfigurationFilter _configurationFilter;
        private readonly IConfigurationMapper _configurationMapper;
        private readonly IHardwareVersionInterpreter _hardwareVersionInterpreter;

        public ConfigurationVariationGenerator(
            IHardwareConfigurationProvider hardwareConfigurationProvider,
            IConfigurationFilter configurationFilter,
            IConfigurationMapper configurationMapper,
            IHardwareVersionInterpreter hardwareVersionInterpreter)
        {
            _hardwareConfigurationProvider = hardwareConfigurationProvider;
            _configurationFilter = configurationFilter;
            _configurationMapper = configurationMapper;
            _hardwareVersionInterpreter = hardwareVersionInterpreter;
        }

        /// <summary>
        /// A repeated software version, or a hardware version repeated within a software after
        /// flattening, throws InvalidConfigurationException. Versions that need a newer
        /// configurator are left out.
        /// </summary>
        public IEnumerable<ExistingConfigurationVersion> GenerateConfigurationVariations(
            Stream baseExtension, Stream hardwareDoc, Version configuratorVersion, bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false)
        {
            var serializer = new XmlSerializer(typeof(List<Software>), new XmlRootAttribute("BaseExtensions"));
            // Duplicate softwares are removed before denormalizing.
            var softwares = _configurationFilter.RemoveDuplicateSoftwares((List<Software>)serializer.Deserialize(baseExtension));
            if (denormalizeHardwares)
            {
                foreach (var software in softwares)
                {
                    // Each hardware becomes one per parsed version. Each copy gets its own spec
                    // list, so removing specs from one copy leaves the others alone; the Spec
                    // objects are still shared.
                    software.Hardwares = software.Hardwares
                        .SelectMany(hardware => _hardwareVersionInterpreter.ParseHardwareVersions(hardware.Version)
                            .Select(version => new Hardware(version, hardware.FmType, new List<XmlModels.Spec>(hardware.Specs))))
                        .ToList();
                }
            }

            // Runs after the expansion, which can produce the same version twice within one
            // software.
            _configurationFilter.RemoveDuplicateHardwares(softwares);
            var hardwares = softwares.SelectMany(software => software.Hardwares).ToList();
            // A document without types gives an empty array instead of null.
            var hardwareVersionTypes = _hardwareConfigurationProvider.GetSerializedHardwareTypes(hardwareDoc).Types ?? new HardwareVersionType[0];
            _configurationMapper.MapTypeToVersion(hardwareVersionTypes, hardwares);
            // Must follow MapTypeToVersion, since it removes the hardwares that were given no
            // type.
            _configurationFilter.RemoveHardwaresWithoutType(softwares);
            if (!allowUnauthorizedSpecs)
            {
                _configurationFilter.RemoveUnauthorisedSpecIds(hardwares);
            }

            // Versions without a spec come first, then one per spec.
            var variations = _configurationMapper.MapHardwaresWithoutSpecIdToConfigurationVersions(softwares)
                .Concat(_configurationMapper.MapHardwaresWithSpecIdToConfigurationVersions(softwares, allowUnauthorizedSpecs));
            return _configurationFilter.FilterLowerConfigurationVersions(variations, configuratorVersion);
        }
    }
}
