using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Configuration.Generator.New.Models;
using Configuration.Generator.Old.Spec;

namespace Configuration.Generator.New
{
    /// <summary>
    /// Resolves how hardware versions inherit from one another across software definitions.
    /// </summary>
    public interface IConfigurationParser
    {
        /// <summary>
        /// Yields one tuple per hardware in the hierarchy, pairing two versions with the softwares
        /// that apply to it.
        /// </summary>
        IEnumerable<Tuple<string , Version , Version , IEnumerable<Software>>>
            ParseHardwareInheritanceHierarchy(IEnumerable<Software> softwares, string subjectHardwareVersion);
        string[] ParseHardwareOptions(XElement element);
    }
}
