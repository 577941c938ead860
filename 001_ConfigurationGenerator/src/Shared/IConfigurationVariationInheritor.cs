/*
 * Contract for resolving inheritance among software models into a generated collection, and for
 * denormalizing their hardware.
 */
using System.Collections.Generic;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared
{
    public interface IConfigurationVariationInheritor
    {
        ICollection<Software> GenerateConfiguration( List<Software> softwares );
        void DenormalizeHardwares(IEnumerable<Software> softwares);
    }
}
