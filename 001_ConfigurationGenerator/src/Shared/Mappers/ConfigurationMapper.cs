/*
 * Flattens software definitions into ExistingConfigurationVersion records, copying each software's
 * version, minimum configurator version and title together with each hardware's version and type.
 * One mapping emits a record per hardware with no key. The other emits a record per spec, carrying
 * a key that is either built straight from the spec id or obtained from the extensions service.
 * MapTypeToVersion fills hardware types from a version-to-type lookup, and its results appear only
 * in mappings run after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Configuration.Generator.Old;
using Configuration.Generator.Spec;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Shared.XmlModels;
using log4net;

namespace Configuration.Generator.Shared.Mappers
{
	public class ConfigurationMapper : IConfigurationMapper
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private readonly IExtensionsService _extensionsService;

		public ConfigurationMapper(IExtensionsService extensionsService)
		{
			_extensionsService = extensionsService ?? throw new ArgumentNullException(nameof(extensionsService), "extensionsService must be specified");
		}

		public ICollection<ExistingConfigurationVersion> MapHardwaresWithoutSpecIdToConfigurationVersions(IEnumerable<Software> softwares)
		{
			var configurationVersions = new List<ExistingConfigurationVersion>();
			foreach (var software in softwares)
			{
				foreach (var hardware in software.Hardwares)
				{
					var existingConfigurationVersion = new ExistingConfigurationVersion
					{
						SoftwareVersion = software.Version,
						MinimumConfiguratorVersion = software.MinimumConfigurator,
						Title = software.Title,
						HardwareVersion = hardware.Version,
						FmType = hardware.FmType
					};

					configurationVersions.Add(existingConfigurationVersion);
				}
			}

			return configurationVersions;
		}
		
		/// <summary>
		/// Example: one hardware with three specs, two of them authorised, yields three records
		/// when ignoreAuthorization is true and two otherwise.
		/// </summary>
		public ICollection<ExistingConfigurationVersion> MapHardwaresWithSpecIdToConfigurationVersions(IEnumerable<Software> softwares, bool ignoreAuthorization = false)
		{
			var configurationVersions = new List<ExistingConfigurationVersion>();
			foreach (var software in softwares)
			{
				foreach (var hardware in software.Hardwares)
				{
					foreach (var spec in hardware.Specs)
					{
						// Bypassing the service wraps the raw spec id in a SimpleKey, so records
						// are produced even for specs with no registered key.
						if (ignoreAuthorization)
						{
							var existingConfigurationVersion = new ExistingConfigurationVersion
							{
								SoftwareVersion = software.Version,
								MinimumConfiguratorVersion = software.MinimumConfigurator,
								Title = software.Title,
								HardwareVersion = hardware.Version,
								FmType = hardware.FmType,
								Key = new SimpleKey(spec.Id)
							};
							configurationVersions.Add(existingConfigurationVersion);
						}
						else
						{
							var key = _extensionsService.CanUse(spec.Id);
							// A null key means there is no usable registered key for this spec, so
							// the spec gets no record.
							if (key == null)
							{
								continue;
							}

							var existingConfigurationVersion = new ExistingConfigurationVersion
							{
								SoftwareVersion = software.Version,
								MinimumConfiguratorVersion = software.MinimumConfigurator,
								Title = software.Title,
								HardwareVersion = hardware.Version,
								FmType = hardware.FmType,
								Key = key
							};
							configurationVersions.Add(existingConfigurationVersion);
						}
					}
				}
			}

			return configurationVersions;
		}

		public void MapTypeToVersion(ICollection<HardwareVersionType> hardwareVersionTypes, IEnumerable<Hardware> hardwares)
		{
			foreach (var hardware in hardwares)
			{
				var hardwareVersion = hardware.Version;
				// Takes the first entry with a matching version, so later duplicates in the lookup
				// are ignored. A missing entry and an entry with a null FmType both fall through
				// to the placeholder.
				var fmType = hardwareVersionTypes.FirstOrDefault(hwt => hwt.Version == hardwareVersion)?.FmType;
				if (fmType == null)
				{
					// Assigning a non-null value here keeps every processed hardware past
					// RemoveHardwaresWithoutType.
					fmType = "Placeholder";
					Log.Warn("FmType not defined for hardware version " + hardwareVersion + " in Hardwares.xml. FmType set to 'Placeholder'.");

				}
				hardware.FmType = fmType;
			}
		}
	}
}
