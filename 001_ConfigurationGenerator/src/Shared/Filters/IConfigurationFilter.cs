/*
 * Contract for filters that prune parsed configuration models. They drop unauthorised spec ids,
 * hardware without a type, duplicate software and hardware, and configuration versions below a
 * given version. The void methods can act only through the models passed in, while the others
 * return a collection.
 */
using System.Collections.Generic;
using Configuration.Generator.Shared.XmlModels;
using Hardware = Configuration.Generator.Shared.XmlModels.Hardware;

namespace Configuration.Generator.Shared.Filters
{
    public interface IConfigurationFilter
    {
        void RemoveUnauthorisedSpecIds( IEnumerable<Hardware> hardwares );

        ICollection<ExistingConfigurationVersion> FilterLowerConfigurationVersions( IEnumerable<ExistingConfigurationVersion> configVersions , System.Version version );

        void RemoveHardwaresWithoutType(IEnumerable<Software> softwares);
        ICollection<Software> RemoveDuplicateSoftwares(IEnumerable<Software> softwares);
        void RemoveDuplicateHardwares( IEnumerable<Software> hardwares );
    }
}
