/*
 * Contract for producing existing configuration versions from base extension and hardware streams
 * for a configurator version, with optional hardware denormalizing and unauthorized specs.
 */
using System.Collections.Generic;
using System.IO;

namespace Configuration.Generator.Shared
{
    public interface IConfigurationVariationGenerator
    {
        IEnumerable<ExistingConfigurationVersion> GenerateConfigurationVariations(
            Stream baseExtension, Stream hardwareDoc, System.Version configuratorVersion, bool denormalizeHardwares = false, bool allowUnauthorizedSpecs = false);
    }

}
