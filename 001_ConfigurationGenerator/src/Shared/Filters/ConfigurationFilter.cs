/*
 * Prunes and validates parsed software and hardware definitions before and after they become
 * configuration versions. A spec is dropped when the injected extensions service returns no key
 * for its id, and a hardware is dropped when it has no type. A configuration version is kept only
 * when its minimum configurator version does not exceed the running one. The duplicate checks
 * throw on any repeated version instead of removing it, so a collection they return or leave in
 * place has unique versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Configuration.Generator.Exceptions;
using Configuration.Generator.Old;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Shared.XmlModels;
using log4net;

namespace Configuration.Generator.Shared.Filters
{
	public class ConfigurationFilter : IConfigurationFilter
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private readonly IExtensionsService _extensionsService;

		public ConfigurationFilter(IExtensionsService extensionsService)
		{
			_extensionsService = extensionsService ?? throw new ArgumentNullException(nameof(extensionsService), "Extensions service must be specified.");
		}

		public void RemoveUnauthorisedSpecIds(IEnumerable<Hardware> hardwares)
		{
			foreach (var hardware in hardwares)
			{
				// RemoveAll edits each hardware's Specs list in place; a spec survives only if the
				// service finds a usable key for its id.
				hardware.Specs.RemoveAll(spec => _extensionsService.CanUse(spec.Id) == null);
			}
		}

		public ICollection<ExistingConfigurationVersion> FilterLowerConfigurationVersions(IEnumerable<ExistingConfigurationVersion> configVersions, Version version)
		{
			var configurationVersions = new List<ExistingConfigurationVersion>();
			foreach (var configurationVersion in configVersions)
			{
				// A missing minimum version throws rather than being skipped, and a string that
				// Version cannot parse also throws. Example: a minimum of "2.1" against a running
				// 2.0 is left out, while "1.5" is kept.
				if (new Version(configurationVersion.MinimumConfiguratorVersion ?? throw new InvalidConfigurationException($"Software (version '{configurationVersion.SoftwareVersion}') attribute 'MinimumConfigurator' cannot be null."))
				    <= version)
				{
					configurationVersions.Add(configurationVersion);
				}
			}

			return configurationVersions;
		}

		public void RemoveHardwaresWithoutType(IEnumerable<Software> softwares)
		{
			foreach (var software in softwares)
			{
				// MapTypeToVersion always assigns a non-null FmType, so only hardwares it did not
				// process can be removed here.
				software.Hardwares.RemoveAll(x => x.FmType == null);
			}
		}

		public ICollection<Software> RemoveDuplicateSoftwares(IEnumerable<Software> softwares)
		{
			var filteredSoftwares = new List<Software>();
			var originalSoftwares = softwares.ToList();
			foreach (var software in originalSoftwares)
			{
				// Each software is counted against the whole list. For versions A, B, A the check
				// fails on the first A, so nothing is returned.
				if (originalSoftwares.Count(sw => sw.Version == software.Version) > 1)
				{
					Log.Error("Duplicate softwares found: software version - " + software.Version);
					throw new InvalidConfigurationException("Duplicate softwares found: software version - " + software.Version);
				}
				filteredSoftwares.Add(software);
			}

			return filteredSoftwares;
		}

		public void RemoveDuplicateHardwares(IEnumerable<Software> softwares)
		{
			foreach (var software in softwares)
			{
				var filteredHardwares = new List<Hardware>();
				var originalHardwares = software.Hardwares.ToList();
				foreach (var hardware in originalHardwares)
				{
					if (originalHardwares.Count(hw => hw.Version == hardware.Version) > 1)
					{
						Log.Error($"Duplicate hardwares found inside software (ver. '{software.Version}'): hardware version - {hardware.Version}");
						throw new InvalidConfigurationException($"Duplicate hardwares found inside software (ver. '{software.Version}'): hardware version - {hardware.Version}");
					}

					filteredHardwares.Add(hardware);
				}

				// Replaces the list with a copy in the original order; this is reached only when
				// every hardware version in this software is unique.
				software.Hardwares = filteredHardwares;
			}
		}
	}
}
