/*
 * Contract for mapping software models to existing configuration versions, separately for hardware
 * with and without a spec id, and for attaching version types to hardware.
 */
using System.Collections.Generic;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared.Mappers
{
    public interface IConfigurationMapper
    {
        ICollection<ExistingConfigurationVersion> MapHardwaresWithoutSpecIdToConfigurationVersions( IEnumerable<Software> softwares );
        /// <summary>
        /// By default ignoreAuthorization is false.
        /// </summary>
        ICollection<ExistingConfigurationVersion> MapHardwaresWithSpecIdToConfigurationVersions( IEnumerable<Software> softwares, bool ignoreAuthorization=false);
        void MapTypeToVersion( ICollection<HardwareVersionType> hardwareVersionTypes , IEnumerable<Hardware> hardwares);
    }
}
