using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.Models;

namespace Configuration.Generator
{
    /// <summary>
    /// Resolves how hardware versions inherit from one another across software definitions.
    /// </summary>
    public interface IConfigurationParser
    {
        /// <summary>
        /// Yields one pair per software and hardware in the hierarchy, the extended hardware
        /// before the one that extends it.
        /// </summary>
        IEnumerable<HardwareSoftwarePair>
            ParseHardwareInheritanceHierarchy(IEnumerable<Software> softwares, string subjectHardwareVersion);
        string[] ParseHardwareOptions(XElement element);
    }
}
